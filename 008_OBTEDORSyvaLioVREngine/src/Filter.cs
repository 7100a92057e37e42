namespace OBTEDOR.SyvaLio.VREngine
{
    /// <summary>
    /// The Filter Class details a Filter as used in the tool bar to filter files;
    /// </summary>
    public class Filter
    {
        //The displayable text string.
        private string strDisplayString;
        //The filter expression. This consisys of filter extentions.
        private string strFilter;

        /// <summary>
        /// Constructor to create a Filter object. the constructor audomatically sets the properties of the filter objects.
        /// </summary>
        /// <param name="Filter">The filetr expression</param>
        /// <param name="DisplayString">How the Filter is going to be displayeed in the tool bar filter</param>
        public Filter(string Filter, string DisplayString)
        {
            // The first argument is the filter expression and the second the display text; both
            // are strings, so swapping them compiles but puts the expression in the toolbar.
            strDisplayString = DisplayString;
            strFilter = Filter;
        }

        /// <summary>
        /// The display string of a given filter instance.
        /// </summary>
        public string DisplayString
        {
            get{ return strDisplayString; }
            set{ strDisplayString = value; }
        }

        /// <summary>
        /// The Filter expression.
        /// </summary>
        public string FilterExpression
        {
            // Neither setter checks its value, so either string can be replaced or set to null
            // after construction.
            get{ return strFilter; }
            set{ strFilter = value; }
        }
    }//End Class Filter
}//End Namspace OBTEDOR.SyvaLio.VREngine
