/*
 * Defines a table adapter for a fixed lookup table of Cofins revenue codes. It mirrors
 * PisCofinsM205CodigoReceita field for field; only the table name and the seed rows differ. The
 * four string columns (Id, code with variation, period of the taxable event, denomination) each
 * live in a TableAdapterField. The default constructor sets InicialValue and subscribes a handler
 * to OnBeforeLoadValues. Whenever that event is raised, the handler assigns InicialValues a newly
 * built list of seed rows, each a new instance filled through the property setters. The getters
 * read each field back through GetString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// DAL - PisCofinsM605CodigoReceita (DAL - Data Access Layer)
    /// 
    /// Tabela que armazena os códigos de receitas para a COFINS.
    /// </summary>
    public class PisCofinsM605CodigoReceita : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base class by the default constructor. It matches the
        /// class name exactly.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Being static readonly, this value is fetched at run time, so editing it changes the
            /// table name every instance gives the base class.
            /// </summary>
            public static readonly string TableName = "PisCofinsM605CodigoReceita";
        }

        // Campos da Tabela
        public struct FieldsName
        {
            /// <summary>
            /// Column names. Each one is the first argument of the matching TableAdapterField
            /// below.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            /// <summary>
            /// Denominacao pairs with the 240 given to m_Denominacao, the largest number passed to
            /// any of the short-overload fields.
            /// </summary>
            public static readonly string Denominacao = "Denominacao";
        }

        // Descricao dos Campos da Tabela
        public struct FieldsDescription
        {
            /// <summary>
            /// Labels handed to each field as its second argument. Codigo's label matches its
            /// values, which are a base code and a variation joined by a slash, as in 2172/08.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Código/Variação";
            public static readonly string PeriodoApuracao = "Período de Apuração do Fato Gerador";
            public static readonly string Denominacao = @"Denominação";
        }

        // Instancias dos Campos da Tabela
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 10, "", true, false);
        /// <summary>
        /// Only m_Id uses the longer overload with DbType.String and 10. The other three fields
        /// give a name, a description and a single number (30, 200, 240), and leave the rest of
        /// their settings to that overload.
        /// </summary>
        readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 30);
        readonly TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, 200);
        readonly TableAdapterField m_Denominacao = new TableAdapterField(FieldsName.Denominacao, FieldsDescription.Denominacao, 240);


        // Construtor Padrão
        public PisCofinsM605CodigoReceita() : base(Definition.TableName, false)
        {
            // Set before the handler is attached, so seed rows and copies, which all pass through
            // this constructor, carry the flag as well.
            InicialValue = true;
            // Each instance subscribes its own handler, including the seed rows built inside it.
            // Subscribing does not run the handler, so filling the list does not rebuild it.
            this.OnBeforeLoadValues += new TableAdapterEventHandler(PisCofinsM605CodigoReceita_OnBeforeLoadValues);
        }

        /// <summary>
        /// Runs on every raise of OnBeforeLoadValues and replaces the previous InicialValues list
        /// outright. Neither sender nor e is used, so the result never depends on what raised the
        /// event.
        /// </summary>
        private void PisCofinsM605CodigoReceita_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry is built with the default constructor, then filled by the object
            // initializer through the setters. The list holds 39 entries. Ids are strings, some
            // suffixed (19-A, 19-B, 29-A, 29-B). Order does not follow Id: 24 through 27 and 29-A
            // come before 22, 23, 28 and 29, and 29-B follows 29. Order rows by a field rather
            // than by position. Codes mostly come in pairs of a base entry and an SCP variant, for
            // example 0760/01 and 0760/02, or 2172/01 and 2172/08.
            InicialValues = new List<TableAdapter>()
            {
                new PisCofinsM605CodigoReceita { Id = "1",Codigo ="0760/01", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="Cofins - Regime Especial de Tributação - Cervejas (art. 32 Lei nº 11.727/2008)"},
                new PisCofinsM605CodigoReceita { Id = "2",Codigo ="0760/02", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="Cofins - Regime Especial de Tributação - Cervejas (art. 32 Lei nº 11.727/2008) - SCP"},
                new PisCofinsM605CodigoReceita { Id = "3",Codigo ="0776/01", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="Cofins - Regime Especial de Tributação - Demais Bebidas (art. 32 Lei nº 11.727/2008)"},
                new PisCofinsM605CodigoReceita { Id = "4",Codigo ="0776/02", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="Cofins - Regime Especial de Tributação - Demais Bebidas (art. 32 Lei nº 11.727/2008) - SCP"},
                new PisCofinsM605CodigoReceita { Id = "5",Codigo ="0929/01", PeriodoApuracao ="A partir de outubro de 2008",Denominacao="Cofins - Regime Especial de Apuração e Pagamento (RECOB) - Álcool"},
                new PisCofinsM605CodigoReceita { Id = "6",Codigo ="0929/02", PeriodoApuracao ="A partir de outubro de 2008",Denominacao="Cofins - Regime Especial de Apuração e Pagamento (RECOB) - Álcool - SCP"},
                new PisCofinsM605CodigoReceita { Id = "7",Codigo ="1840/01", PeriodoApuracao ="A partir de março de 2007",Denominacao="Cofins - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 64, Lei nº 11.196/2005) "},
                new PisCofinsM605CodigoReceita { Id = "8",Codigo ="1840/02", PeriodoApuracao ="A partir de março de 2007",Denominacao="Cofins - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 65, Lei nº 11.196/2005) "},
                new PisCofinsM605CodigoReceita { Id = "9",Codigo ="1840/03", PeriodoApuracao ="A partir de março de 2007",Denominacao="Cofins - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 64, Lei nº 11.196/2005) - SCP"},
                new PisCofinsM605CodigoReceita { Id = "10",Codigo ="1840/04", PeriodoApuracao ="A partir de março de 2007",Denominacao="Cofins - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 65, Lei nº 11.196/2005) - SCP"},
                new PisCofinsM605CodigoReceita { Id = "11",Codigo ="2172/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Faturamento - PJ em geral"},
                new PisCofinsM605CodigoReceita { Id = "12",Codigo ="2172/02", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="Cofins - Faturamento - PJ em geral (art. 9º, Lei nº 10.833/2003)"},
                new PisCofinsM605CodigoReceita { Id = "13",Codigo ="2172/04", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Substituição tributária na comercialização de cigarros"},
                new PisCofinsM605CodigoReceita { Id = "14",Codigo ="2172/05", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="Cofins Faturamento - PJ em geral - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM605CodigoReceita { Id = "15",Codigo ="2172/06", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="Cofins Faturamento - PJ em geral - Diferença apurada em decorrência da opção pelo RTT - SCP (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM605CodigoReceita { Id = "16",Codigo ="2172/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Faturamento - PJ em geral - SCP "},
                new PisCofinsM605CodigoReceita { Id = "17",Codigo ="2172/09", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Substituição tributária na comercialização de cigarros - SCP"},
                new PisCofinsM605CodigoReceita { Id = "18",Codigo ="2172/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Faturamento - PJ em geral - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM605CodigoReceita { Id = "19",Codigo ="2172/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Faturamento - PJ em geral - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício - SCP"},
                new PisCofinsM605CodigoReceita { Id = "19-A",Codigo ="2172/14", PeriodoApuracao ="De abril a maio de 2012",Denominacao="Cofins - Faturamento - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012"},
                new PisCofinsM605CodigoReceita { Id = "19-B",Codigo ="2172/15", PeriodoApuracao ="De abril a maio de 2012",Denominacao="Cofins - Faturamento - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012 - SCP"},
                new PisCofinsM605CodigoReceita { Id = "20",Codigo ="5442/01", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="Cofins - Importação de serviços "},
                new PisCofinsM605CodigoReceita { Id = "21",Codigo ="5442/08", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="Cofins - Importação de serviços - SCP "},
                new PisCofinsM605CodigoReceita { Id = "24",Codigo ="5856/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Não cumulativa "},
                new PisCofinsM605CodigoReceita { Id = "25",Codigo ="5856/02", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="Cofins Não cumulativa - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM605CodigoReceita { Id = "26",Codigo ="5856/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Não cumulativa - SCP"},
                new PisCofinsM605CodigoReceita { Id = "27",Codigo ="5856/09", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="Cofins Não cumulativa - Diferença apurada em decorrência da opção pelo RTT - SCP (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM605CodigoReceita { Id = "29-A",Codigo ="5856/14", PeriodoApuracao ="De abril a maio de 2012",Denominacao="Cofins - Não cumulativa - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012"},
                new PisCofinsM605CodigoReceita { Id = "22",Codigo ="5442/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Importação de serviços - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM605CodigoReceita { Id = "23",Codigo ="5442/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Importação de serviços - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício - SCP"},
                new PisCofinsM605CodigoReceita { Id = "28",Codigo ="5856/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Não cumulativa - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM605CodigoReceita { Id = "29",Codigo ="5856/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="Cofins - Não cumulativa - Perda de isenção, suspensão, redução de alíquotas ou não incidência por não cumprimento das condições exigidas para o benefício - SCP"},
                new PisCofinsM605CodigoReceita { Id = "29-B",Codigo ="5856/15", PeriodoApuracao ="De abril a maio de 2012",Denominacao="Cofins - Não cumulativa - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012 - SCP"},
                new PisCofinsM605CodigoReceita { Id = "30",Codigo ="6840/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Combustíveis "},
                new PisCofinsM605CodigoReceita { Id = "31",Codigo ="6840/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Combustíveis - SCP"},
                new PisCofinsM605CodigoReceita { Id = "32",Codigo ="7987/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Entidades financeiras e equiparadas (PJ relacionadas no § 1º, art. 22 da Lei nº 8.212/1991)"},
                new PisCofinsM605CodigoReceita { Id = "33",Codigo ="7987/03", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="Cofins - Entidades financeiras e equiparadas (PJ relacionadas no § 1º, art. 22 da Lei nº 8.212/1991) - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM605CodigoReceita { Id = "34",Codigo ="8645/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Substituição tributária na comercialização de veículos"},
                new PisCofinsM605CodigoReceita { Id = "35",Codigo ="8645/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="Cofins - Substituição tributária na comercialização de veículos - SCP"}

            };
        }

        /// <summary>
        /// Copy constructor. It chains to this() so the copy has InicialValue set and the load
        /// handler subscribed before the inherited CopyBy receives the source.
        /// </summary>
        public PisCofinsM605CodigoReceita(PisCofinsM605CodigoReceita pPisCofinsM605CodigoReceita) : this()
        {
            CopyBy(pPisCofinsM605CodigoReceita);
        }

        /// <summary>
        /// A string key, so suffixed Ids like 29-B sit beside plain numbers like 29.
        /// </summary>
        public string Id
        {
            // Reads go through GetString on the field rather than returning Value as is.
            get { return m_Id.GetString(); }
            set { m_Id.Value = value; }
        }


        /// <summary>
        /// Code plus variation, for example 5856/09, the SCP variant of the RTT difference entry
        /// 5856/02.
        /// </summary>
        public string Codigo
        {
            get { return m_Codigo.GetString(); }
            set { m_Codigo.Value = value; }
        }

        /// <summary>
        /// Descriptive period text that is either an open start, a bounded range such as "De abril
        /// a maio de 2012", or a calendar year. This class does not interpret it as a date.
        /// </summary>
        public string PeriodoApuracao
        {
            get { return m_PeriodoApuracao.GetString(); }
            set { m_PeriodoApuracao.Value = value; }
        }

        /// <summary>
        /// Full description with regime and legal basis. An SCP suffix marks the variant that pairs
        /// with a base code.
        /// </summary>
        public string Denominacao
        {
            get { return m_Denominacao.GetString(); }
            // Writes store into the field's Value, which is the path the seed list's object
            // initializers use to fill each row.
            set { m_Denominacao.Value = value; }
        }

    }
}
