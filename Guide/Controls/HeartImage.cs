/*
 * An image that plays a short pulse whenever its Source is about to change, scaling up to 1.4 and
 * back to 1 in two 75 ms steps.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Guide.Controls
{
    public class HeartImage : Image
    {
        protected override void OnPropertyChanging(string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);

            if (propertyName == Image.SourceProperty.PropertyName)
            {
                Grow();

            }
        }

        public async Task Grow()
        {
            await this.ScaleTo(1.4, 75);
            await this.ScaleTo(1, 75);
        }


    }


}
