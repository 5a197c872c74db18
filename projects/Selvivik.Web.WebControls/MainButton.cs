namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// MainButton is a type of SelvivikButton which is used as 
    /// "main button" in "main button bar".
    /// </summary>
    class MainButton : SelvivikButton
    {
    }
}
