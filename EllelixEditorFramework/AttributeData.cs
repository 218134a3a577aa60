/*
 * Holds one attribute's name, numeric type, category and security-class codes, plus usage and
 * array flags.
 */
namespace EllelixEditorFramework
{
    class AttributeData
    {
        public string m_sAttribute;
        public long m_ldataType;
        public long m_lcategory;
        public long m_lsecurityClass;
        public bool m_bfrequentlyUsed;
        public bool m_bisArray;
    }
}
