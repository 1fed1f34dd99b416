#define TRACE
using System;
using P2CModel.NodesLogic;
using UtilsLib;
using UtilsLib.PropertyUtils;

namespace CommanderControlLib.NodeControls.GridControls
{
    /// <summary>
    /// PropertiesGridItem is grid rows generator for PropertyBag class
    /// Example:
    ///
    ///    class First : PropertyBag
    ///    {
    ///        [Category("File Info"), Description("Last modification file name")]
    ///        [ReadOnly(true)]
    ///        public string FileName
    ///        {
    ///            get { return userID; }
    ///            set { userID = value; }
    ///        }
    ///
    ///        [Category("File Info"), Description("Last status modification")]
    ///        [ReadOnly(true)]
    ///        public DateTime Time
    ///        {
    ///            get { return createTime; }
    ///            set { createTime = value; }
    ///        }
    ///    }
    ///
    /// Will make PropertiesGridItem with 2 columns FileName and Time (PropertiesGridColumnsGenerator should be configured)
    /// 
    /// </summary>
    public class PropertiesGridItem : BaseGridItem
    {
        bool propertiesOnly = false;

        /// <summary>
        /// When propertiesOnly is false, the base data is filled first, and property values then
        /// overwrite the columns they map to.
        /// </summary>
        public PropertiesGridItem(INode node, IGridColumnsGenerator columnsGenerator, bool propertiesOnly)
            : base(node, columnsGenerator)
        {
            this.propertiesOnly = propertiesOnly;
            if (!this.propertiesOnly)
                base.FillData();

            // The generator must be a PropertiesGridColumnsGenerator, or the cast throws.
            PropertiesGridColumnsGenerator propColumnsGenerator = (PropertiesGridColumnsGenerator)columnsGenerator;

            if (hasColumnCheck)
            {
                checkDataValue.Data = Node.IsChecked;
                row[propColumnsGenerator.dataColumnCheck] = checkDataValue;
            }

            Node.PropertyBagAccess(delegate(PropertyBag propBag)
                {
                    foreach (PropertySpec properyDescriptor in propBag.Properties)
                    {
                        // Property columns are named "property_" plus the property name.
                        // Properties with no matching column are skipped.
                        string dataColumnProperty = propColumnsGenerator.FindColumnDataName("property_" + properyDescriptor.Name);
                        if (dataColumnProperty != null)
                        {
                            // A null property value makes the DataValue constructor throw. The
                            // same applies to a null sorting value.
                            object propertyValue = propBag.GetValueDirect(properyDescriptor);
                            if (sortingValueCreator != null)
                            {
                                row[dataColumnProperty] = new DataValue(this, sortingValueCreator.CreateSortingValue(propertyValue));
                            }
                            else
                            {
                                row[dataColumnProperty] = new DataValue(this, propertyValue);
                            }
                        }
                    }
                }
            );

        }

        /// <summary>
        /// Every column gets an empty-string DataValue, so cells that are not set later never hold
        /// null.
        /// </summary>
        protected override void FillData()
        {
            // this wil fill all other
            for (int i = 0; i < row.ItemArray.Length; i++)
            {
                row[i] = new DataValue(this, "");
            }
        }

    }
}
