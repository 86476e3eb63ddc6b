/*
 * A content view that shows a text, an icon and a separator and mirrors three bindable properties
 * onto the named child controls. Each property write raises OnPropertyChanged, which copies the
 * new value to its matching child, so bindings and direct sets take the same path. Taps go through
 * the Clicked event, which attaches a gesture recognizer only while at least one handler is
 * subscribed. DoClick lets code fire the same handlers without a tap.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Controls
{
    public partial class ListLabel : ContentView
    {
        /// <summary>
        /// Defaults to two-way binding, so a bound source receives the values written back by
        /// OnTextChanged.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ListLabel), null, BindingMode.TwoWay);

        public static readonly BindableProperty LinkImageProperty =
            BindableProperty.Create(nameof(LinkImage), typeof(ImageSource), typeof(ListLabel), null, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to true, so the separator is on unless a consumer sets it to false.
        /// </summary>
        public static readonly BindableProperty HasSeparatorProperty =
            BindableProperty.Create(nameof(HasSeparator), typeof(bool), typeof(ListLabel), true, BindingMode.TwoWay);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ImageSource LinkImage
        {
            get { return (ImageSource)GetValue(LinkImageProperty); }
            set { SetValue(LinkImageProperty, value); }
        }
        
        public bool HasSeparator
        {
            get { return (bool)GetValue(HasSeparatorProperty); }
            set { SetValue(HasSeparatorProperty, value); }
        }
        
        /// <summary>
        /// At this point every property still holds its default (null, null, true), so the children
        /// start from those values; later values arrive through OnPropertyChanged.
        /// </summary>
        public ListLabel()
        {
            InitializeComponent();

            LinkText.Text = Text;
            LinkIcon.Source = LinkImage;
            LinkSeparator.IsEnabled = HasSeparator;
        }

        /// <summary>
        /// Writes the new text of the event back into Text, which also updates LinkText and,
        /// through the two-way default, a bound source.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            Text = e.NewTextValue;
        }

        /// <summary>
        /// The base call runs first so normal change notification still happens; then only these
        /// three property names are mirrored to a child, and any other name does nothing here.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == TextProperty.PropertyName)
            {
                LinkText.Text = Text;
            }
            else if (propertyName == HasSeparatorProperty.PropertyName)
            {
                LinkSeparator.IsVisible = HasSeparator;
            }
            else if (propertyName == LinkImageProperty.PropertyName)
            {
                LinkIcon.Source = LinkImage;
            }
        }

        event EventHandler click;

        /// <summary>
        /// Passes this and null arguments, unlike a real tap, which forwards the recognizer's
        /// sender and event arguments.
        /// </summary>
        public void DoClick()
        {
            this.click?.Invoke(this, null);
        }

        public event EventHandler Clicked
        {
            add
            {
                // The first handler adds the one TapGestureRecognizer, which invokes every
                // handler, so one tap runs each handler once.
                lock (this)
                {
                    this.click += value;
                    // The tap is only added when the view has no gesture recognizers at all.
                    if (this.GestureRecognizers.Count == 0)
                    {
                        var tap = new TapGestureRecognizer();
                        tap.Tapped += (s, e) =>
                        {
                            // Reads the field at tap time, so handlers added after the recognizer
                            // was created also run.
                            this.click?.Invoke(s, e);
                        };
                        this.GestureRecognizers.Add(tap);
                    }
                }
            }
            remove
            {
                lock (this)
                {
                    this.click -= value;
                    // The recognizer goes with the last handler.
                    if (this.click == null)
                        this.GestureRecognizers.Clear();
                }
            }
        }
    }
}
