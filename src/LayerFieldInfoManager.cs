/*
 * Binds the attribute fields of one feature layer to a property grid and to DataTable rows.
 * InitManagePropGrid builds one grid item per field under a single root category, captioned with
 * the field's Chinese name, and that caption is the key later used to find the item.
 * LoadManageFieldValue fills the grid from a feature and remembers that feature.
 * UpdateManageFieldValue then writes the grid back to the same feature inside an edit operation,
 * so it must follow a load. The DataTable methods lay out each feature's values in field order,
 * with the feature object in one extra last column, and show coded integer fields by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using XtremePropertyGrid;
using AxXtremePropertyGrid;
using IXVOTEC.MSRP.MSRPCommonSupportLib;
using ESRI.ArcGIS.Carto;

namespace IXVOTEC.MSRP.EditorFramework
{
    /// <summary>
    /// 管理图层的属性的信息类（包括属性表信息、属性信息操作等）
    /// </summary>
    public class LayerFieldInfoManager : LayerFieldManagerBase
    {
        /// <summary>
        /// 属性值控件的属性根节点信息
        /// </summary>
        private const string CPropGridRootCaption = "管理属性";
        /// <summary>
        /// 属性值控件（用于创建或修改图形实体时对其进行属性赋值等）
        /// </summary>
        private AxPropertyGrid m_FeaturePropGrid = null;
        /// <summary>
        /// 当前编辑中的图形要素
        /// </summary>
        private IFeature m_CurEditedFeat = null;
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="FeaturePropGrid"></param>
        public LayerFieldInfoManager(AxPropertyGrid FeaturePropGrid)
        {
            // The grid is kept for the lifetime of the manager, and every grid method below works
            // on this same instance.
            m_FeaturePropGrid = FeaturePropGrid;
        }

        #region 对属性控件的设置
        /// <summary>
        /// 初始化属性值控件
        /// </summary>
        /// <param name="pEditedFeatLayer"></param>
        /// <returns></returns>
        public bool InitManagePropGrid(IFeatureLayer pEditedFeatLayer)
        {
            // Base initialization for the layer runs first; the grid is then built from the field
            // list in CureLayerFieldList, and the result is false if building fails.
            base.InitManagerBase(pEditedFeatLayer);
            return InitFeaturePropGrid(m_FeaturePropGrid, this.CureLayerFieldList);
        }

        /// <summary>
        /// 根据要素的属性信息设置属性控件的相应值
        /// </summary>
        /// <param name="pCurEditFeature"></param>
        public bool LoadManageFieldValue(IFeature pCurEditFeature)
        {
            try
            {
                // Remembered so that UpdateManageFieldValue writes back to this feature; it is set
                // even if a later step throws.
                m_CurEditedFeat = pCurEditFeature;
                foreach (LayerFieldInfo aCurFieldInfo in this.CureLayerFieldList.Values)
                {
                    if (aCurFieldInfo == null) 
                        continue;

                    //根据字段的中文名称寻找相应的属性值节点
                    IPropertyGridItem propitem = m_FeaturePropGrid.FindItem(aCurFieldInfo.FieldChName);
                    if (propitem == null)
                        continue;
                    //从当前编辑中的要素获取相应属性字段的值
                    object pObj = pCurEditFeature.get_Value(aCurFieldInfo.FieldIndex);
                    // Null values and values whose text is empty both clear the item to an empty
                    // string.
                    if (pObj != null && string.IsNullOrEmpty(pObj.ToString()) == false)
                    {
                        //对code字段，直接赋值code字段所对应的名称；否则直接赋值
                        if (pObj.GetType() == typeof(System.Int16) || pObj.GetType() == typeof(System.Int32))
                        {
                            if (aCurFieldInfo.IsCboInput)
                            {
                                string szName = aCurFieldInfo.GetSelectNameFromCode(Convert.ToInt32(pObj));
                                propitem.Value = szName;
                            }
                            else
                            {
                                if (pObj == null || pObj.ToString() == "")
                                    propitem.Value = "";
                                else
                                    propitem.Value = pObj;
                            }
                        }
                        else
                        {
                            if (pObj == null || pObj.ToString() == "")
                                propitem.Value = "";
                            else
                                propitem.Value = pObj;
                        }
                    }

                    else
                        propitem.Value = "";
                }
                // Refresh runs once, after all items are set, so the grid redraws with the new
                // values.
                m_FeaturePropGrid.Refresh();
                return true;
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and reported as false; items already set before the
                // failure keep their new values.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        #endregion

        #region 空间图形库管理中对属性表的处理
        /// <summary>
        /// 将图层要素的属性信息填充到datagridview所绑定的datatable中
        /// </summary>
        /// <param name="pDataTable"></param>
        public bool LoadFeatueFieldValueToDataGridView(DataTable pDataTable)
        {
            // A null filter returns every feature of the class, and with recycling off each
            // NextFeature call yields its own object, which matters because each row keeps a
            // reference to its feature.
            try
            {
                //先加载属要素
                IFeatureCursor pFeatCur = this.m_pCurFeatLayer.FeatureClass.Search(null, false);
                IFeature pCurFeat = pFeatCur.NextFeature();
                while (pCurFeat != null)
                {
                    object[] rowValues = new object[pDataTable.Columns.Count];//这里的列数比属性列表所显示的多了1后最后一列为要素对象。
                    // index tracks the column and advances for every entry, including null entries
                    // whose slot stays null, so column k always belongs to the k-th entry of
                    // CureLayerFieldList; with three entries the values fill columns 0 to 2 and
                    // the feature goes into column 3.
                    int index = 0;
                    foreach (LayerFieldInfo aFieldInfo in this.CureLayerFieldList.Values)
                    {
                        if (aFieldInfo != null)//层面的一些属性表信息并不显示在读者界面上。
                        {
                            //从当前编辑中的要素获取相应属性字段的值  
                            object pObj = pCurFeat.get_Value(aFieldInfo.FieldIndex);
                            //对code字段，直接赋值code字段所对应的名称；否则直接赋值
                            if (pObj.GetType() == typeof(System.Int16) || pObj.GetType() == typeof(System.Int32))
                            {
                                if (aFieldInfo.IsCboInput)
                                {
                                    string szName = aFieldInfo.GetSelectNameFromCode(Convert.ToInt32(pObj));
                                    rowValues[index] = szName;
                                }
                                else
                                {
                                    if (pObj == null || pObj.ToString() == "")
                                        rowValues[index] = "";
                                    else
                                        rowValues[index] = pObj;
                                }
                            }
                            else
                            {
                                if (pObj == null || pObj.ToString() == "")
                                    rowValues[index] = "";
                                else
                                    rowValues[index] = pObj;
                            }
                        }
                        index++;
                    }
                    //增加一列为要素对象
                    rowValues[index] = pCurFeat;
                    //循环一下增加
                    pDataTable.Rows.Add(rowValues);

                    pCurFeat = pFeatCur.NextFeature();
                }
                // An empty feature class adds no rows and still returns true.
                return true;
            }
            catch (System.Exception ex)
            {
                // On failure, rows added before the error remain in the table.
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        #region 属性信息对属性表的添加、修改等操作
        /// <summary>
        /// 添加一个属性项至指定的datatable
        /// </summary>
        /// <param name="DestTable"></param>
        /// <param name="pCurEditFeature"></param>
        /// <returns></returns>
        public bool AddFeatureValueToDataTable(DataTable DestTable, IFeature pCurEditFeature)
        {
            try
            {
                // The row is laid out exactly as in LoadFeatueFieldValueToDataGridView, so the
                // table needs one column per field entry plus the last feature column.
                object[] rowValues = new object[DestTable.Columns.Count];
                int index = 0;
                //编码+地质分类+图形要素标示符
                foreach (LayerFieldInfo aFieldInfo in this.CureLayerFieldList.Values)
                {
                    if (aFieldInfo != null)//层面的一些属性表信息并不显示在读者界面上。
                    {
                        //从当前编辑中的要素获取相应属性字段的值 
                        object pObj = pCurEditFeature.get_Value(aFieldInfo.FieldIndex);
                        //对code字段，直接赋值code字段所对应的名称；否则直接赋值
                        if (pObj.GetType() == typeof(System.Int16) || pObj.GetType() == typeof(System.Int32))
                        {
                            if (aFieldInfo.IsCboInput)
                            {
                                string szName = aFieldInfo.GetSelectNameFromCode(Convert.ToInt32(pObj));
                                rowValues[index] = szName;
                            }
                            else
                            {
                                if (pObj == null || pObj.ToString() == "")
                                    rowValues[index] = "";
                                else
                                    rowValues[index] = pObj;
                            }
                        }
                        else
                        {
                            if (pObj == null || pObj.ToString() == "")
                                rowValues[index] = "";
                            else
                                rowValues[index] = pObj;
                        }
                    }
                    index++;
                }
                rowValues[index] = pCurEditFeature;
                // NewRow gives a row with the table's schema, and ItemArray fills every column at
                // once before the row is appended.
                DataRow dr = DestTable.NewRow();
                dr.ItemArray = rowValues;
                DestTable.Rows.Add(dr);

                return true;
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }

        /// <summary>
        /// 修改指定datatable的数据行的信息
        /// </summary>
        /// <param name="pDataRowView"></param>
        /// <param name="pCurEditFeature"></param>
        /// <returns></returns>
        public bool UpdateFeatureValueToDataTable(DataRowView pDataRowView, IFeature pCurEditFeature)
        {
            try
            {
                // Every column of the existing row is rebuilt from the feature, including the last
                // one, which is set to the passed feature.
                object[] rowValues = new object[pDataRowView.Row.Table.Columns.Count];
                int index = 0;
                foreach (LayerFieldInfo aFieldInfo in this.CureLayerFieldList.Values)
                {
                    if (aFieldInfo != null)//层面的一些属性表信息并不显示在读者界面上。
                    {
                        //从当前编辑中的要素获取相应属性字段的值  
                        object pObj = pCurEditFeature.get_Value(aFieldInfo.FieldIndex);
                        //对code字段，直接赋值code字段所对应的名称；否则直接赋值
                        if (pObj.GetType() == typeof(System.Int16) || pObj.GetType() == typeof(System.Int32))
                        {
                            if (aFieldInfo.IsCboInput)
                            {
                                string szName = aFieldInfo.GetSelectNameFromCode(Convert.ToInt32(pObj));
                                rowValues[index] = szName;
                            }
                            else
                            {
                                if (pObj == null || pObj.ToString() == "")
                                    rowValues[index] = "";
                                else
                                    rowValues[index] = pObj;
                            }
                        }
                        else
                        {
                            if (pObj == null || pObj.ToString() == "")
                                rowValues[index] = "";
                            else
                                rowValues[index] = pObj;
                        }
                    }
                    index++;
                }
                rowValues[index] = pCurEditFeature;
                //将修改好的行值列值赋给该行
                pDataRowView.Row.ItemArray = rowValues;

                return true;
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 将编辑好的属性信息更新至第一个根节点上的所有字段属性（如果该字段不是只读的话），并且如果该图层有地质分类码的话，则同时更新所有地质分类字段
        /// </summary>
        /// <param name="pCurWorkspaceEdit"></param>
        /// <returns></returns>
        public bool UpdateManageFieldValue(IWorkspaceEdit pCurWorkspaceEdit)
        {
            // Without a feature loaded by LoadManageFieldValue there is nothing to write, so the
            // call fails before any edit operation starts.
            if (m_CurEditedFeat == null)
                return false;

            try
            {
                //开始编辑操作
                pCurWorkspaceEdit.StartEditOperation();
                //循环更新属性表信息
                LayerFieldInfo GeoCodeFieldInfo = null;
                // The ClassCode field is found by a case-insensitive match on its English name,
                // whether or not it is read-only, and is used after the loop to show the
                // recomputed code.
                foreach (LayerFieldInfo aCurFieldInfo in this.CureLayerFieldList.Values)
                {
                    if (aCurFieldInfo != null && aCurFieldInfo.FieldEnName.ToUpper()=="ClassCode".ToUpper())
                        GeoCodeFieldInfo=aCurFieldInfo;

                    // Read-only fields are never written back to the feature.
                    if (aCurFieldInfo != null && !aCurFieldInfo.IsReadOnly)
                    {
                        //根据字段的中文名称寻找相应的属性值节点
                        IPropertyGridItem propitem = m_FeaturePropGrid.FindItem(aCurFieldInfo.FieldChName);
                        // Blank grid values are skipped, so clearing an item leaves the feature's
                        // existing value unchanged.
                        object objValue = propitem.Value;
                        //判断图层的属性值改变否
                        if (objValue != null && objValue.ToString() != "")
                        {
                            if (aCurFieldInfo.IsCboInput == false)
                                m_CurEditedFeat.set_Value(aCurFieldInfo.FieldIndex, objValue);
                            else
                            {
                                // Combo fields store the code for the chosen name; when
                                // GetSelectCodeFromName returns -1 the field is left as it was.
                                int iCode = aCurFieldInfo.GetSelectCodeFromName(objValue.ToString());
                                if (iCode != -1)
                                {
                                    m_CurEditedFeat.set_Value(aCurFieldInfo.FieldIndex, iCode);
                                }
                            }
                        }
                    }
                }

                // Store commits all the set_Value changes to the feature before the edit operation
                // is stopped.
                m_CurEditedFeat.Store();
                //停止编辑操作
                pCurWorkspaceEdit.StopEditOperation();
                //自动更新新属性的组合编码字段（如果可以更新的话即为该字段不是只读）
                if (m_LayerHasClassCode)
                {
                    // The combined class code is computed only after the edited values are stored;
                    // a result of 0 leaves the grid as it is, and any other code is shown by its
                    // name in the ClassCode item.
                    int iCode = CalcAndSaveCombinClassCode(pCurWorkspaceEdit, m_CurEditedFeat);
                    if (iCode != 0)
                    {
                        string strName = GeoCodeFieldInfo.GetSelectNameFromCode(iCode);
                        IPropertyGridItem propitem = m_FeaturePropGrid.FindItem(GeoCodeFieldInfo.FieldChName);
                        propitem.Value = strName;
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                // The open edit operation is aborted so that changes made in this call are rolled
                // back.
                pCurWorkspaceEdit.AbortEditOperation();
                return false;
            }
        }
        #endregion

        #region 属性控件设置私有函数
        /// <summary>
        /// 根据属性图层对属性控件的各项进行初始化
        /// </summary>
        /// <param name="FeaturePropGrid"></param>
        /// <param name="AllFieldInfoDict"></param>
        /// <returns></returns>
        private bool InitFeaturePropGrid(AxPropertyGrid FeaturePropGrid, Dictionary<int, LayerFieldInfo> AllFieldInfoDict)
        {
            try
            {
                // Layout is suspended while items are rebuilt, and it is resumed on both the
                // success path and the failure path.
                FeaturePropGrid.SuspendLayout();
                // Clearing the categories drops the items of any previously initialized layer, so
                // the grid reflects only the latest layer.
                FeaturePropGrid.Categories.Clear();

                //以下将将图层名称作为不可编辑的根节点类型的第一个节点 
                IPropertyGridItem catgoryitem = FeaturePropGrid.AddCategory(CPropGridRootCaption);
                // All field items hang under this one expanded category.
                catgoryitem.Expanded = true;

                //以下将图层的各字段作为第一个节点的子节点 
                foreach (LayerFieldInfo aCurFieldInfo in AllFieldInfoDict.Values)
                {
                    IPropertyGridItem itemAdd = null;
                    // Each input type picks an item type and a default: text starts empty, numbers
                    // at 0, doubles at "0.00" and dates at the current time; any other input type
                    // adds no item.
                    if (aCurFieldInfo.FieldInputType == EnumFieldInputType.TextBoxInput)          //字符型
                    {
                        itemAdd = catgoryitem.AddChildItem(PropertyItemType.PropertyItemString, aCurFieldInfo.FieldChName, "");
                    }
                    else if (aCurFieldInfo.FieldInputType == EnumFieldInputType.NumberBoxInput)   //数值型
                    {
                        if (aCurFieldInfo.IsCboInput == false)
                            itemAdd = catgoryitem.AddChildItem(PropertyItemType.PropertyItemNumber, aCurFieldInfo.FieldChName, 0);
                        else
                        {
                            // A coded number field is shown as a string item with a drop-down
                            // button, and each SelectItemDict key is added as a choice together
                            // with its dictionary value.
                            itemAdd = catgoryitem.AddChildItem(PropertyItemType.PropertyItemString, aCurFieldInfo.FieldChName, "");
                            itemAdd.Flags = PropertyItemFlags.PropertyItemHasComboButton;
                            foreach (string astr in aCurFieldInfo.SelectItemDict.Keys)
                                itemAdd.Constraints.Add(astr, aCurFieldInfo.SelectItemDict[astr]);
                            itemAdd.ConstraintEdit = false;
                        }
                    }
                    else if (aCurFieldInfo.FieldInputType == EnumFieldInputType.DoubleBoxInput)    //双精度型
                    {
                        itemAdd = catgoryitem.AddChildItem(PropertyItemType.PropertyItemDouble, aCurFieldInfo.FieldChName, "0.00");
                    }
                    else if (aCurFieldInfo.FieldInputType == EnumFieldInputType.DateBoxInput)     //日期型
                    {
                        itemAdd = catgoryitem.AddChildItem(PropertyItemType.PropertyItemDate, aCurFieldInfo.FieldChName, System.DateTime.Now);
                    }
                   
                    //以下将图层某一字段默认为只读
                    if (itemAdd != null)
                    {
                        // Read-only state comes from the field info, and the tag keeps that field
                        // info with the item.
                        itemAdd.ReadOnly = aCurFieldInfo.IsReadOnly;
                        itemAdd.Tag = aCurFieldInfo;
                    }
                }

                FeaturePropGrid.ResumeLayout();
                return true;
            }
            catch (System.Exception ex)
            {
                // Layout is resumed before logging so the grid is not left suspended after a
                // failure.
                FeaturePropGrid.ResumeLayout();
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(ex);
                return false;
            }
        }
        #endregion
    }
}
