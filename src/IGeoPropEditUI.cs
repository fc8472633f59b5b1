/*
 * Declares callbacks for clicks in a vertex list and for vertex selection by index, plus a
 * geometry property editor tied to an IEditorBus and an edited feature and point.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace IXVOTEC.MSRP.EditorFramework
{
    public delegate void VertexNodeClickDele(ListViewItem lviSelect);
    public delegate void SelectVertexNodeDele(int SelectVertexIndex);

    public interface IGeoPropEditUI : IEditorComponent
    {
        IEditorBus CurEditorBus { get; set; }

        IFeature CurEditedFeature { get; }

        IPoint CurEditedPoint { get; set; }

        int EditedPointIndex { get; }

        bool IsActived { get; set; }

        void CleatVertexNodeList();
    }
}
