// Stand-in for the FormsToolkit package, which no registry here serves: the messaging service the
// app calls, handed on to Xamarin.Forms' MessagingCenter, and the message classes it reads.
using System;
using Xamarin.Forms;

namespace FormsToolkit
{
    public class MessagingService
    {
        public static MessagingService Current { get; } = new MessagingService();

        public void Subscribe(string message, Action<MessagingService> callback)
        {
            MessagingCenter.Subscribe<MessagingService>(this, message, callback);
        }

        public void Subscribe<TArgs>(string message, Action<MessagingService, TArgs> callback)
        {
            MessagingCenter.Subscribe<MessagingService, TArgs>(this, message, callback);
        }

        public void Unsubscribe(string message)
        {
            MessagingCenter.Unsubscribe<MessagingService>(this, message);
        }

        public void Unsubscribe<TArgs>(string message)
        {
            MessagingCenter.Unsubscribe<MessagingService, TArgs>(this, message);
        }

        public void SendMessage(string message)
        {
            MessagingCenter.Send(this, message);
        }

        public void SendMessage<TArgs>(string message, TArgs args)
        {
            MessagingCenter.Send(this, message, args);
        }
    }

    public class MessagingServiceAlert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Cancel { get; set; }
        public Action OnCompleted { get; set; }
    }

    public class MessagingServiceQuestion
    {
        public string Title { get; set; }
        public string Question { get; set; }
        public string Positive { get; set; }
        public string Negative { get; set; }
        public Action<bool> OnCompleted { get; set; }
    }

    public class MessagingServiceChoice
    {
        public string Title { get; set; }
        public string Cancel { get; set; }
        public string Destruction { get; set; }
        public string[] Items { get; set; }
        public Action<string> OnCompleted { get; set; }
    }
}
