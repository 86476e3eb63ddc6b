// Stand-in for the Realm database package, which no registry here serves: the members the app
// calls, with objects kept in one JSON file under MyDocuments so that they survive a restart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Realms
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    /// <summary>
    /// Base of stored objects; a getter-only IList property starts as an empty list, as an
    /// unmanaged Realm object's list does.
    /// </summary>
    public class RealmObject
    {
        protected RealmObject()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var type = field.FieldType;
                if (field.Name.EndsWith(">k__BackingField") && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    field.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments())));
                }
            }
        }
    }

    public class Realm
    {
        static readonly Dictionary<string, List<RealmObject>> Stores = new Dictionary<string, List<RealmObject>>();

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new StorageContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Auto
        };

        readonly string path;
        readonly List<RealmObject> objects;

        Realm(string path, List<RealmObject> objects)
        {
            this.path = path;
            this.objects = objects;
        }

        public static Realm GetInstance()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "default.realm");
            lock (Stores)
            {
                if (!Stores.TryGetValue(path, out var objects))
                {
                    Stores[path] = objects = Load(path);
                }
                return new Realm(path, objects);
            }
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            // All returns a list copied at the call, so objects added afterwards do not show in
            // it, unlike Realm, whose query results are live.
            return objects.OfType<T>().ToList().AsQueryable();
        }

        public void Add(RealmObject obj)
        {
            // Add works outside Write here, unlike Realm, which throws unless a write transaction
            // is open.
            objects.Add(obj);
        }

        public void RemoveAll()
        {
            objects.Clear();
        }

        /// <summary>
        /// If the action throws, the in-memory list keeps its changes and only the file is not
        /// rewritten, unlike Realm, which rolls the transaction back.
        /// </summary>
        public void Write(Action action)
        {
            action();
            var table = new JObject();
            foreach (var group in objects.GroupBy(o => o.GetType()))
            {
                table[group.Key.AssemblyQualifiedName] = JArray.FromObject(group, JsonSerializer.Create(Settings));
            }
            File.WriteAllText(path, table.ToString());
        }

        static List<RealmObject> Load(string path)
        {
            var objects = new List<RealmObject>();
            if (File.Exists(path))
            {
                foreach (var entry in JObject.Parse(File.ReadAllText(path)).Properties())
                {
                    var type = Type.GetType(entry.Name);
                    var list = (IList)entry.Value.ToObject(typeof(List<>).MakeGenericType(type), JsonSerializer.Create(Settings));
                    objects.AddRange(list.Cast<RealmObject>());
                }
            }
            return objects;
        }

        /// <summary>
        /// Stores every public property under its own name but the [Ignored] ones; the JSON
        /// attributes of the models describe the content feed, not storage.
        /// </summary>
        class StorageContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.PropertyName = member.Name;
                property.Ignored = member.GetCustomAttribute<IgnoredAttribute>() != null;
                return property;
            }
        }
    }
}
