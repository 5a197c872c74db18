/*
 * Holds a private factory method that builds the master page by direct construction; a private
 * constructor blocks instances of the factory itself.
 */
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_fuuyfwjq 类。
    ///此类可供 PageParser 使用，并且不包含任何要
    ///通过代码引用的成员。
    ///</summary>
    internal class FastObjectFactory_app_web_fuuyfwjq {
        
        private FastObjectFactory_app_web_fuuyfwjq() {
        }
        
        private static object Create_ASP_objects_masterpages_default_master() {
            return new ASP.objects_masterpages_default_master();
        }
    }
}
