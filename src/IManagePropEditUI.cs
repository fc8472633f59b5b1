/*
 * Declares a callback that receives an updated feature and an editor for a feature's manage
 * properties, backed by a LayerFieldInfoManager, that reports whether they were updated.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.EditorFramework
{
    public delegate void ManagePropUpdatedDele(IFeature pFeature);

    public interface IManagePropEditUI : IEditorComponent
    {
        IEditorBus CurEditorBus { get; set; }

        IFeature CurEditedFeature { get; }

        LayerFieldInfoManager LayerManagePropManager { get;  }

        bool IsManagePropUpdated { get; }

        bool IsActived { get; set; }
    }
}
