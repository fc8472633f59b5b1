/*
 * The minimal contract every editor component implements, IEditorBus included: a component name
 * and an EnumEditorCompType category.
 */
namespace IXVOTEC.MSRP.EditorFramework
{
    #region IEditorComponent组件接口
    public interface IEditorComponent
    {
        /// <summary>
        /// 每个编辑组件一定要有自己的组件名称
        /// </summary>
        string CurEditorCompName
        {
            get;
        }
        /// <summary>
        /// 每个编辑组件一定有自己的组件类型
        /// </summary>
        EnumEditorCompType CurEditorCompType
        {
            get;
        }

    }
    #endregion
}
