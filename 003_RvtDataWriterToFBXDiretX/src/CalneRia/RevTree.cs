using System.Collections.Generic;

namespace CalneRia
{
    public class RevTree
    {
        public RevTree()
        {
            // Starts with an empty map, so element-type lists can be added without a null check.
            rTree = new Dictionary<string, List<VMPart>>();
            TreeFamilyType = "";
        }



        /// <summary>
        /// string:RevitElementType List<VMPart> the Lists of VMParts belongs to Revit ElementType.
        /// </summary>
        public Dictionary<string, List<VMPart>> rTree;
        string TreeFamilyType;
    }
}
