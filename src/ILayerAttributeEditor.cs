/*
 * Layer attribute editor component whose IsActived flag controls whether it listens to its
 * IEditorBus.
 */
namespace IXVOTEC.MSRP.EditorFramework
{
    public interface ILayerAttributeEditor : IEditorComponent
    {
        /// <summary>
        /// 是否监听EditorBus
        /// </summary>
        bool IsActived { get; set; }
        IEditorBus CurEditorBus { get; set; } 
    }
}
