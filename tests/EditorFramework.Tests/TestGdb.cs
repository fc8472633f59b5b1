/*
 * Writes geodatabase XML into a new, uniquely named temporary folder and opens it as a feature
 * workspace. Each test therefore gets its own file, which it may change or delete without touching
 * others. Xml defines one road polyline through (0,0), (100,0) and (100,100).
 */
using System;
using System.IO;
using ESRI.ArcGIS.Geodatabase;

namespace EditorFramework.Tests
{
    // Writes a small geodatabase file (the stand-in's XML format) into a fresh temporary folder.
    internal static class TestGdb
    {
        public const string Xml =
@"<Geodatabase>
  <FeatureClass name='ROADWAY_L' alias='巷道' geometry='Polyline' featureType='Simple'>
    <Field name='OBJECTID' type='OID'/><Field name='SHAPE' type='Geometry'/>
    <Field name='NAME' alias='名称' type='String' length='20'/>
    <Row OBJECTID='1' SHAPE='0 0 0, 100 0 0, 100 100 0' NAME='R1'/>
  </FeatureClass>
</Geodatabase>";

        public static IFeatureWorkspace Open(string xml = Xml)
        {
            string dir = Path.Combine(Path.GetTempPath(), "msrp-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "test.gdb.xml");
            // Single quotes are turned into double quotes, so the C# verbatim literals can quote
            // attributes without escaping.
            File.WriteAllText(file, xml.Replace('\'', '"'));
            return (IFeatureWorkspace)new WorkspaceFactoryClass().OpenFromFile(file, 0);
        }
    }
}
