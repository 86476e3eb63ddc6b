/*
 * A content view with default padding and three bindable border settings. The class itself only
 * stores the border values and does not read them, so their effect depends on whatever consumes
 * these properties.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Guide.Controls
{
    public class RoundedCorner : ContentView
    {
        public RoundedCorner()
        {
            // Thickness(8, 4) gives 8 on the left and right and 4 on the top and bottom.
            Padding = new Thickness(8, 4);
        }

        /// <summary>
        /// Defaults to -1.0 until a value is set or bound.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
            propertyName: nameof(BorderWidth),
            returnType: typeof(double),
            declaringType: typeof(RoundedCorner),
            defaultValue: -1.0,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to transparent; each border property binds one way, from source to view.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
            propertyName: nameof(BorderColor),
            returnType: typeof(Color),
            declaringType: typeof(RoundedCorner),
            defaultValue: Color.Transparent,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty BorderRadiusProperty = BindableProperty.Create(
            propertyName: nameof(BorderRadius),
            returnType: typeof(int),
            declaringType: typeof(RoundedCorner),
            defaultValue: 5,
            defaultBindingMode: BindingMode.OneWay);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public int BorderRadius
        {
            get { return (int)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
    }
}
