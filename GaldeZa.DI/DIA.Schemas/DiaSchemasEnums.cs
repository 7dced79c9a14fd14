namespace DIA.Schemas
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sefaz.am.gov.br/autodesembaraco")]
    public enum TBooleano {
        
        S,
        
        N,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sefaz.am.gov.br/autodesembaraco")]
    public enum TCodTrib {
        A001,
        A002,
        A003,
        A004,
        A005,
        A006,
        A007,
        A008,
        A009,
        A010,
        A011,
        A012,
        A013,
        A014,
        A015,
        A016,
        N001,
        N002,
        N003,
        N004,
        N005,
        N006,
        N007,
        N008,
        N009,
        N010,
        N011,
        N012,
        S001,
        S002,
        S003,
        S004,
        S005,
        S006,
        S007,
        S008,
        S009,
        S010,
        S011,
        S012,
        S013,
        S014,
        S015,
        S016,
        S017,
        S018,
        S019,
        S020,
        S021,
        S022,
        S023,
        S024,
        S025,
        S026,
        S027,
        S028,
        S029,
        S030,
        S031,
        S032,
        S033,
        S034,
        S035,
        S036,
        S037,
        S038,
        S039,
        S040,
        S041,
        S042,
        S043,
        S044,
        S045,
        S046,
        S047,
        S048,
        S049,
        S050,
        S051,
        S052,
        S053,
        S054,
        S055,
        S056,
        S057,
        S058,
        S059,
        S060,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sefaz.am.gov.br/autodesembaraco")]
    public enum Tano {
        
        [System.Xml.Serialization.XmlEnumAttribute("2012")]
        Item2012,
        
        [System.Xml.Serialization.XmlEnumAttribute("2013")]
        Item2013,
        
        [System.Xml.Serialization.XmlEnumAttribute("2014")]
        Item2014,
        
        [System.Xml.Serialization.XmlEnumAttribute("2015")]
        Item2015,
        
        [System.Xml.Serialization.XmlEnumAttribute("2016")]
        Item2016,
        
        [System.Xml.Serialization.XmlEnumAttribute("2017")]
        Item2017,
        
        [System.Xml.Serialization.XmlEnumAttribute("2018")]
        Item2018,
        
        [System.Xml.Serialization.XmlEnumAttribute("2019")]
        Item2019,
        
        [System.Xml.Serialization.XmlEnumAttribute("2020")]
        Item2020,
        
        [System.Xml.Serialization.XmlEnumAttribute("2021")]
        Item2021,
        
        [System.Xml.Serialization.XmlEnumAttribute("2022")]
        Item2022,
        
        [System.Xml.Serialization.XmlEnumAttribute("2023")]
        Item2023,
        
        [System.Xml.Serialization.XmlEnumAttribute("2024")]
        Item2024,
        
        [System.Xml.Serialization.XmlEnumAttribute("2025")]
        Item2025,
        
        [System.Xml.Serialization.XmlEnumAttribute("2026")]
        Item2026,
        
        [System.Xml.Serialization.XmlEnumAttribute("2027")]
        Item2027,
        
        [System.Xml.Serialization.XmlEnumAttribute("2028")]
        Item2028,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sefaz.am.gov.br/autodesembaraco")]
    public enum TindiceCodGeral {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
        
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5,
        
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.sefaz.am.gov.br/autodesembaraco")]
    public enum Tmes {
        
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01,
        
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02,
        
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03,
        
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04,
        
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05,
        
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06,
        
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07,
        
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08,
        
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09,
        
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,
        
        [System.Xml.Serialization.XmlEnumAttribute("11")]
        Item11,
        
        [System.Xml.Serialization.XmlEnumAttribute("12")]
        Item12,
    }
}
