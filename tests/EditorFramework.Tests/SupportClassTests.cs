/*
 * Tests two supporting classes the editor rests on. The singleton SdeGDBManager opens its
 * workspace again from a file in the application's data folder once its cached workspace is
 * cleared. LayerFieldManagerBase builds a combined class code from classification fields and
 * writes it to a feature. FaultLayer wraps FAULT_L from FaultXml in a new feature layer so the
 * manager can be initialised from it.
 */
using System;
using System.IO;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using IXVOTEC.MSRP.EditorFramework;
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using Xunit;

namespace EditorFramework.Tests
{
    // The rules of the project's own supporting classes that the editor rests on.
    public class SupportClassTests
    {
        /// <summary>
        /// Row 1 fills both FAULTKIND and WALL, while row 2 leaves WALL empty; CLASSCODE is empty
        /// on both rows, and 21 is its only listed code.
        /// </summary>
        private const string FaultXml =
@"<Geodatabase>
  <FeatureClass name='FAULT_L' alias='断层' geometry='Polyline' featureType='Simple'>
    <Field name='OBJECTID' type='OID'/><Field name='SHAPE' type='Geometry'/>
    <Field name='NAME' alias='名称' type='String' length='20'/>
    <Field name='FAULTKIND' alias='断层类型' type='SmallInteger'><Code value='1' name='正断层'/><Code value='2' name='逆断层'/></Field>
    <Field name='WALL' alias='盘' type='SmallInteger'><Code value='1' name='上盘'/><Code value='2' name='下盘'/></Field>
    <Field name='CLASSCODE' alias='分类代码' type='SmallInteger'><Code value='21' name='逆断层上盘线'/></Field>
    <Row OBJECTID='1' SHAPE='0 0 0, 10 0 0' NAME='F1' FAULTKIND='2' WALL='1'/>
    <Row OBJECTID='2' SHAPE='0 5 0, 10 5 0' NAME='F2' FAULTKIND='1'/>
  </FeatureClass>
</Geodatabase>";

        private static IFeatureLayer FaultLayer()
        {
            IFeatureLayer layer = new FeatureLayerClass();
            layer.FeatureClass = TestGdb.Open(FaultXml).OpenFeatureClass("FAULT_L");
            return layer;
        }

        // the settings name the spatial database on the server (this machine), opened on first use
        [Fact]
        public void SdeWorkspace_OpensTheDatabaseThatTheSettingsName()
        {
            // Clearing the cached workspace makes the getter open it again, so the path checked
            // comes from the settings and not from a workspace left by an earlier test.
            SdeGDBManager.Instance.CurSdeWorkspace = null;
            Assert.Equal(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "msrp.gdb.xml")),
                         SdeGDBManager.Instance.CurSdeWorkspace.PathName);
        }

        // the branch that the sample data never reaches: a classification field left empty gives no code
        [Fact]
        public void ClassCode_IsNotCalculated_WhenAClassificationFieldIsEmpty()
        {
            IFeatureLayer layer = FaultLayer();
            LayerFieldManagerBase manager = new LayerFieldManagerBase();
            manager.InitManagerBase(layer);
            IFeature f2 = layer.FeatureClass.GetFeature(2);
            // Feature 2 has no WALL value, so the calculation returns 0 and writes nothing. The
            // feature is then fetched again so the assertion reads what was stored and not the
            // in-memory copy.
            Assert.Equal(0, manager.CalcAndSaveCombinClassCode((IWorkspaceEdit)((IDataset)layer.FeatureClass).Workspace, f2));
            Assert.IsType<System.DBNull>(layer.FeatureClass.GetFeature(2).get_Value(f2.Fields.FindField("CLASSCODE")));
        }
    }
}
