// Stand-in du moteur RT2012 (contrat hôte) : espace CSTB_Data, attributs de description des données et base des objets de données.
using System;

namespace CSTB_Data
{
    public class CSTB_Data_PropertyAttribute : Attribute
    {
        public string Title { get; set; }
        public string Unit { get; set; }
        public string Value { get; set; }
        public string Min { get; set; }
        public string Max { get; set; }
    }

    public class CSTB_Data_LinkAttribute : Attribute
    {
        public string Title { get; set; }
        public string Link { get; set; }
    }

    public class CSTB_Data_GroupAttribute : Attribute
    {
        public CSTB_Data_GroupAttribute(string aGroupe) { }
    }

    public class CSTB_Data_EnumAttribute : Attribute
    {
        public CSTB_Data_EnumAttribute(string aLibelle) { }
    }

    public class Data_Object_Base
    {
        public int Index { get; set; }
        public string Name { get; set; }
    }
}
