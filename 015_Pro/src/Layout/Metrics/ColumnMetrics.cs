
/*
 * Holds a column layout and a width, exposed through plain get/set methods that store values
 * without validation.
 */
namespace Layout.Metrics
{
    class ColumnMetrics
    {
        private ColumnLayout columnLayout;
        private double width;

        internal ColumnLayout GetColumnLayout()
        {
            return columnLayout;
        }

        internal void SetColumnLayout(ColumnLayout value)
        {
            columnLayout = value;
        }

        internal double GetWidth()
        {
            return width;
        }

        internal void SetWidth(double value)
        {
            width = value;
        }
    }
}
