/*
 * Concrete subclass that adds nothing, so GrayscaleData records can be created.
 */
namespace WelnoNix.Reports
{
    public class PreGrayscaleData : GrayscaleData
    {
        public PreGrayscaleData() : base() { }
    }
}
