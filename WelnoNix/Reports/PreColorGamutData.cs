/*
 * Concrete, otherwise empty subtype that makes the shared gamut record instantiable.
 */
namespace WelnoNix.Reports
{
    public class PreColorGamutData : ColorGamutData
    {
        public PreColorGamutData()
        {
        }

    }
}
