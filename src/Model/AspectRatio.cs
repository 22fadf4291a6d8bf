/*
 * Describes an aspect ratio as a width:height pair. Three shared instances are listed as options.
 * The 0:0 pair stands for the automatic choice, so its display name is the shared "Auto" label
 * instead of "0:0".
 */
namespace Converter4Video.Model
{
    public class AspectRatio
    {
        public static readonly AspectRatio AUTO = new AspectRatio(0, 0);
        public static readonly AspectRatio AR_4_3 = new AspectRatio(4, 3);
        public static readonly AspectRatio AR_16_9 = new AspectRatio(16, 9);

        public int Width { get; set; }
        public int Height { get; set; }


        /// <summary>
        /// Any pair other than 0:0 is shown as width and height joined by a colon, so 16 and 9 give
        /// "16:9".
        /// </summary>
        public string Name
        {
            get
            {
                if (Width == 0 && Height == 0)
                {
                    return ModelNameHelper.AUTO;
                }

                return $"{Width}:{Height}";
            }
        }


        public AspectRatio(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static AspectRatio[] ALL_OPTIONS { get; private set; } = new[] { AUTO, AR_4_3, AR_16_9 };
    }
}
