/*
 * Defines a table adapter for a fixed lookup table of PIS/Pasep revenue codes. Each row has four
 * string columns: an Id, the code with its variation, the period of the taxable event, and a
 * denomination. Each column is held in its own TableAdapterField. The default constructor sets
 * InicialValue and subscribes a handler to OnBeforeLoadValues. Whenever that event is raised, the
 * handler builds a new list of seed rows and assigns it to InicialValues. Each seed row is itself
 * a new instance filled through the property setters, which write into the field objects; the
 * getters read back through GetString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// DAL - PisCofinsM205CodigoReceita (DAL - Data Access Layer)
    /// 
    /// Tabela que armazena os códigos de receitas para o PIS.
    /// </summary>
    public class PisCofinsM205CodigoReceita : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the default constructor passes to the base class as its first
        /// argument. The string is identical to the class name, so the adapter and its table share
        /// one identifier.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// This is static readonly rather than const, so it is read at run time. Editing it
            /// changes the table name that every instance hands to the base class.
            /// </summary>
            public static readonly string TableName = "PisCofinsM205CodigoReceita";
        }

        // Campos da Tabela
        public struct FieldsName
        {
            /// <summary>
            /// Column names. Each string is the first argument of the matching TableAdapterField
            /// below, so changing one here changes the name that field is built with.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string PeriodoApuracao = "PeriodoApuracao";
            /// <summary>
            /// Denominacao is the widest of the three short-overload fields shown below, with 240
            /// as its number.
            /// </summary>
            public static readonly string Denominacao = "Denominacao";
        }

        // Descricao dos Campos da Tabela
        public struct FieldsDescription
        {
            /// <summary>
            /// Labels paired with the names above, passed as each field's second constructor
            /// argument. Codigo's label reads as code and variation because every Codigo value is a
            /// base code, a slash, then a variation, as in 0679/01.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Código/Variação";
            public static readonly string PeriodoApuracao = "Período de Apuração do Fato Gerador";
            public static readonly string Denominacao = @"Denominação";
        }

        // Instancias dos Campos da Tabela
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.String, 10, "",true,false);
        /// <summary>
        /// Unlike m_Id, which uses the longer overload naming DbType.String and 10, the remaining
        /// fields pass only a name, a description and one number (30, 200 and 240). Every other
        /// setting is left to that shorter overload.
        /// </summary>
        readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 30);
        readonly TableAdapterField m_PeriodoApuracao = new TableAdapterField(FieldsName.PeriodoApuracao, FieldsDescription.PeriodoApuracao, 200);
        readonly TableAdapterField m_Denominacao = new TableAdapterField(FieldsName.Denominacao, FieldsDescription.Denominacao, 240);


        // Construtor Padrão
        public PisCofinsM205CodigoReceita() : base(Definition.TableName, false)
        {
            // This flag is set before the handler is attached. Every instance built by this
            // constructor therefore carries it, including each seed row and every copy made
            // through the copy constructor, since that one chains here.
            InicialValue = true;
            // Every instance subscribes its own handler, so the seed rows built inside the handler
            // each get one as well. Subscribing does not call the handler, so building those rows
            // does not rebuild the list unless the event is later raised on them too.
            this.OnBeforeLoadValues += new TableAdapterEventHandler(PisCofinsM205CodigoReceita_OnBeforeLoadValues);
        }

        /// <summary>
        /// Rebuilds the seed rows on every raise of OnBeforeLoadValues and replaces whatever
        /// InicialValues held before. Neither sender nor e is read, so the same rows result
        /// whatever triggered the load.
        /// </summary>
        private void PisCofinsM205CodigoReceita_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Each entry is created with the default constructor, then filled by the object
            // initializer through the property setters. The list holds 41 entries. Ids are strings
            // and not all numeric (25-A, 25-B, 34-A, 34-B). The list is also not in Id order:
            // 25-A, 25-B, 26 and 27 come before 24 and 25. Code that needs ordered rows must
            // therefore sort by a field, not rely on list position. Most codes come in pairs, a
            // base entry and one whose denomination ends in SCP, such as 0679/01 and 0679/02.
            InicialValues = new List<TableAdapter>()
            {
                new PisCofinsM205CodigoReceita { Id = "1",Codigo ="0679/01", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="PIS/Pasep - Regime Especial de Tributação - Cervejas (art. 32 Lei nº 11.727/2008)"},
                new PisCofinsM205CodigoReceita { Id = "2",Codigo ="0679/02", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="PIS/Pasep - Regime Especial de Tributação - Cervejas (art. 32 Lei nº 11.727/2008) - SCP"},
                new PisCofinsM205CodigoReceita { Id = "3",Codigo ="0691/01", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="PIS/Pasep - Regime Especial de Tributação - Demais Bebidas (art. 32 Lei nº 11.727/2008)"},
                new PisCofinsM205CodigoReceita { Id = "4",Codigo ="0691/02", PeriodoApuracao ="A partir de janeiro de 2009",Denominacao="PIS/Pasep - Regime Especial de Tributação - Demais Bebidas (art. 32 Lei nº 11.727/2008) - SCP"},
                new PisCofinsM205CodigoReceita { Id = "5",Codigo ="0906/01", PeriodoApuracao ="A partir de outubro de 2008",Denominacao="PIS/Pasep - Regime Especial de Apuração e Pagamento (RECOB) - Álcool"},
                new PisCofinsM205CodigoReceita { Id = "6",Codigo ="0906/02", PeriodoApuracao ="A partir de outubro de 2008",Denominacao="PIS/Pasep - Regime Especial de Apuração e Pagamento (RECOB) - Álcool - SCP"},
                new PisCofinsM205CodigoReceita { Id = "7",Codigo ="1921/01", PeriodoApuracao ="A partir de março de 2007",Denominacao="PIS/Pasep - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 64, Lei nº 11.196/2005)"},
                new PisCofinsM205CodigoReceita { Id = "8",Codigo ="1921/02", PeriodoApuracao ="A partir de março de 2007",Denominacao="PIS/Pasep - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 65, Lei nº 11.196/2005)"},
                new PisCofinsM205CodigoReceita { Id = "9",Codigo ="1921/03", PeriodoApuracao ="A partir de março de 2007",Denominacao="PIS/Pasep - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 64, Lei nº 11.196/2005) - SCP"},
                new PisCofinsM205CodigoReceita { Id = "10",Codigo ="1921/04", PeriodoApuracao ="A partir de março de 2007",Denominacao="PIS/Pasep - Substituição tributária na revenda de produtos sujeitos a alíquotas diferenciadas (art. 65, Lei nº 11.196/2005) - SCP"},
                new PisCofinsM205CodigoReceita { Id = "11",Codigo ="3703/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Pessoa jurídica de direito público"},
                new PisCofinsM205CodigoReceita { Id = "12",Codigo ="4574/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Entidades financeiras e equiparadas (PJ relacionadas no § 1º, art. 22 da Lei nº 8.212/1991)"},
                new PisCofinsM205CodigoReceita { Id = "13",Codigo ="4574/03", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="PIS/Pasep - Entidades financeiras e equiparadas (PJ relacionadas no § 1º do art. 22 da Lei nº 8.212/1991) - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM205CodigoReceita { Id = "14",Codigo ="5434/01", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="PIS/Pasep - Importação de serviços"},
                new PisCofinsM205CodigoReceita { Id = "15",Codigo ="5434/08", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="PIS/Pasep - Importação de serviços - SCP"},
                new PisCofinsM205CodigoReceita { Id = "16",Codigo ="5434/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Importação de serviços - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM205CodigoReceita { Id = "17",Codigo ="5434/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Importação de serviços - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício - SCP"},
                new PisCofinsM205CodigoReceita { Id = "18",Codigo ="6824/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Combustíveis"},
                new PisCofinsM205CodigoReceita { Id = "19",Codigo ="6824/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Combustíveis - SCP"},
                new PisCofinsM205CodigoReceita { Id = "20",Codigo ="6912/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Não cumulativo "},
                new PisCofinsM205CodigoReceita { Id = "21",Codigo ="6912/02", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="PIS/Pasep - Não cumulativo - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM205CodigoReceita { Id = "22",Codigo ="6912/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Não cumulativo - SCP"},
                new PisCofinsM205CodigoReceita { Id = "23",Codigo ="6912/09", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="PIS/Pasep - Não cumulativo - Diferença apurada em decorrência da opção pelo RTT - SCP (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM205CodigoReceita { Id = "25-A",Codigo ="6912/14", PeriodoApuracao ="De abril a maio de 2012  ",Denominacao="PIS/Pasep - Não cumulativo - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012"},
                new PisCofinsM205CodigoReceita { Id = "25-B",Codigo ="6912/15", PeriodoApuracao ="De abril a maio de 2012  ",Denominacao="PIS/Pasep - Não cumulativo - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012 - SCP"},
                new PisCofinsM205CodigoReceita { Id = "26",Codigo ="8109/02", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Faturamento - PJ em geral"},
                new PisCofinsM205CodigoReceita { Id = "27",Codigo ="8109/03", PeriodoApuracao ="A partir de 1º de janeiro de 2007",Denominacao="PIS/Pasep - Faturamento - PJ em geral (art. 21, IN SRF nº 419/2004, e art. 25, IN SRF nº 420/2004)"},
                new PisCofinsM205CodigoReceita { Id = "24",Codigo ="6912/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Não cumulativo - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM205CodigoReceita { Id = "25",Codigo ="6912/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Não cumulativo - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício - SCP."},
                new PisCofinsM205CodigoReceita { Id = "28",Codigo ="8109/07", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Substituição tributária na comercialização de cigarros"},
                new PisCofinsM205CodigoReceita { Id = "29",Codigo ="8109/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Faturamento - PJ em geral - SCP"},
                new PisCofinsM205CodigoReceita { Id = "30",Codigo ="8109/09", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Substituição tributária na comercialização de cigarros - SCP"},
                new PisCofinsM205CodigoReceita { Id = "31",Codigo ="8109/10", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Faturamento - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício"},
                new PisCofinsM205CodigoReceita { Id = "32",Codigo ="8109/11", PeriodoApuracao ="A partir de 22 de janeiro de 2007",Denominacao="PIS/Pasep - Faturamento - Perda de isenção, suspensão, redução de alíquotas ou não-incidência por não cumprimento das condições exigidas para o benefício - SCP"},
                new PisCofinsM205CodigoReceita { Id = "33",Codigo ="8109/12", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="PIS/Pasep - Faturamento - PJ em geral - Diferença apurada em decorrência da opção pelo RTT (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM205CodigoReceita { Id = "34",Codigo ="8109/13", PeriodoApuracao ="Ano-calendário de 2008",Denominacao="PIS/Pasep - Faturamento - PJ em geral - Diferença apurada em decorrência da opção pelo RTT - SCP (art. 15, Lei nº 11.941, de 2009)"},
                new PisCofinsM205CodigoReceita { Id = "34-A",Codigo ="8109/14", PeriodoApuracao ="De abril a maio de 2012",Denominacao="PIS/Pasep - Faturamento - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012"},
                new PisCofinsM205CodigoReceita { Id = "34-B",Codigo ="8109/15", PeriodoApuracao ="De abril a maio de 2012",Denominacao="PIS/Pasep - Faturamento - PJ enquadrada nos códigos CNAE relacionados no Anexo Único da Portaria MF 206/2012 - SCP"},
                new PisCofinsM205CodigoReceita { Id = "35",Codigo ="8301/02", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Folha de salários "},
                new PisCofinsM205CodigoReceita { Id = "36",Codigo ="8496/01", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Substituição tributária na comercialização de veículos"},
                new PisCofinsM205CodigoReceita { Id = "37",Codigo ="8496/08", PeriodoApuracao ="A partir de janeiro de 2007",Denominacao="PIS/Pasep - Substituição tributária na comercialização de veículos - SCP"},


            };
        }

        /// <summary>
        /// Copy constructor. Chaining to this() first sets InicialValue and subscribes the load
        /// handler, so the copy behaves like any other instance before the inherited CopyBy is
        /// given the source.
        /// </summary>
        public PisCofinsM205CodigoReceita(PisCofinsM205CodigoReceita pPisCofinsM205CodigoReceita) : this()
        {
            CopyBy(pPisCofinsM205CodigoReceita);
        }

        /// <summary>
        /// Id is a string key, which is what allows suffixed values such as 34-A alongside plain
        /// numbers like 34.
        /// </summary>
        public string Id
        {
            // The getter reads through GetString instead of returning Value directly.
            get { return m_Id.GetString(); }
            set { m_Id.Value = value; }
        }


        /// <summary>
        /// Code and variation in one string, for example 6912/08 for the SCP variant of 6912/01.
        /// </summary>
        public string Codigo
        {
            get { return m_Codigo.GetString(); }
            set { m_Codigo.Value = value; }
        }

        /// <summary>
        /// Free text saying when the code applies. It is either an open start such as "A partir de
        /// janeiro de 2007", a bounded range such as "De abril a maio de 2012", or a calendar year.
        /// Nothing here parses it as a date.
        /// </summary>
        public string PeriodoApuracao
        {
            get { return m_PeriodoApuracao.GetString(); }
            set { m_PeriodoApuracao.Value = value; }
        }

        /// <summary>
        /// Full description of the revenue, naming the regime and its legal basis. Entries ending
        /// in SCP are the variants paired with a base code.
        /// </summary>
        public string Denominacao
        {
            get { return m_Denominacao.GetString(); }
            // The setter stores into the field's Value, which is how the object initializers in
            // the seed list populate each row.
            set { m_Denominacao.Value = value; }
        }

    }
}
