namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// Send a <see cref="StartActivityParameter.ObjectParameter"/> .
    /// Used by <see cref="DynamicControlLoader.ReloadDynamicControl(DynamicControlLoaderParameter)"/>
    /// </summary>
    public interface IObjectParameterOwner
    {
        object ObjectParameter { get; set; }
    }
}
