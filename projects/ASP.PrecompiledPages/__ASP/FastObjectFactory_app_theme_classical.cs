/*
 * Provides a static method that returns a new Classical theme instance.
 */
namespace __ASP;


internal class FastObjectFactory_app_theme_classical
{

    private FastObjectFactory_app_theme_classical()
    {
    }

    public static object Create_ASP_Classical()
    {
        return new ASP.Classical();
    }
}
