/*
 * Writes the 1010 record, one line of S/N flags telling whether each optional record of Bloco 1 is
 * present. The constructor chooses the field list once from the store's layout version, so the
 * number and order of fields on the line depend on that version. Append then fills the flags from
 * the store and writes a single line. The 1600 flag is the only one worked out by a separate
 * method, because its source also depends on the layout version.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1010 : Sped.Registro
    {
        private readonly IFiscalStore _fiscalStore;
        //== Exportação==========
        //Indicador de existęncia de exportaçăo (S/N)
        private readonly Alpha _registro1100 = new Alpha("IND_EXP", 1);
        private readonly Alpha _registro1200 = new Alpha("IND_CCRF", 1);
        private readonly Alpha _registro1300 = new Alpha("IND_COMB", 1);
        private readonly Alpha _registro1390 = new Alpha("IND_USINA", 1);
        //Informaçăo referente ao Registro 1400 - Valores Agregados
        private readonly Alpha _registro1400 = new Alpha("IND_VA", 1);
        private readonly Alpha _registro1500 = new Alpha("IND_EE", 1);
        //Informaçăo referente ao Registro 1600 - Controle e movimentaçăo de cartőes de crédito e/ou débito
        private readonly Alpha _registro1600 = new Alpha("IND_CART", 1);
        private readonly Alpha _registro1700 = new Alpha("IND_FORM", 1);
        private readonly Alpha _registro1800 = new Alpha("IND_AER", 1);
        //Informacao do Registro GIAF1
        private readonly Alpha _registro1960 = new Alpha("IND_GIAF1", 1);
        //Informacao do Registro GIAF3
        private readonly Alpha _registro1970 = new Alpha("IND_GIAF3", 1);
        //Informacao do Registro GIAF4
        private readonly Alpha _registro1980 = new Alpha("IND_GIAF4", 1);

        //Informaçăo referente ao Registro 1250- Registro resumo mensal de sub-apuraçăo do ressarcimento complementar de ICMS retido por substituiçăo tributária em operaçőes interestaduais do ICMS
        private readonly Alpha _registro1250 = new Alpha("IND_REST_RESSARC_COMPL_ICMS", 1);

        /// <summary>
        /// Fields are added during construction, so the store's layout version must already be set
        /// when the record is created; a later change to the version does not alter the field list.
        /// </summary>
        public Registro1010(IFiscalStore fiscalStore) : base("1010")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        /// <summary>
        /// Layout 14 and later: the twelve flags of layout 13, plus IND_REST_RESSARC_COMPL_ICMS as
        /// the last field.
        /// </summary>
        private void AddFieldsLayout14()
        {
            AddField(_registro1100);
            AddField(_registro1200);
            AddField(_registro1300);
            AddField(_registro1390);
            AddField(_registro1400);
            AddField(_registro1500);
            AddField(_registro1600);
            AddField(_registro1700);
            AddField(_registro1800);
            AddField(_registro1960);
            AddField(_registro1970);
            AddField(_registro1980);
            AddField(_registro1250);
        }

        /// <summary>
        /// Layout 13: the nine flags of layout 12 followed by the three GIAF flags.
        /// </summary>
        private void AddFieldsLayout13()
        {
            AddField(_registro1100);
            AddField(_registro1200);
            AddField(_registro1300);
            AddField(_registro1390);
            AddField(_registro1400);
            AddField(_registro1500);
            AddField(_registro1600);
            AddField(_registro1700);
            AddField(_registro1800);
            AddField(_registro1960);
            AddField(_registro1970);
            AddField(_registro1980);
        }

        /// <summary>
        /// Oldest layout: nine flags, IND_EXP through IND_AER.
        /// </summary>
        private void AddFieldsLayout12()
        {
            AddField(_registro1100);
            AddField(_registro1200);
            AddField(_registro1300);
            AddField(_registro1390);
            AddField(_registro1400);
            AddField(_registro1500);
            AddField(_registro1600);
            AddField(_registro1700);
            AddField(_registro1800);
        }

        /// <summary>
        /// Versions are checked from the newest down. Any version at or above 14 gets layout 14,
        /// version 13 gets layout 13, and anything older falls through to layout 12.
        /// </summary>
        private void AddFields()
        {
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao14)
            {
                AddFieldsLayout14();
            }
            else if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum.Versao13)
            {
                AddFieldsLayout13();
            }
            else
            {
                AddFieldsLayout12();
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each flag is S when the store's boolean is true and N otherwise. The 1250 value is
            // set on every layout, although only layout 14 and later add that field.
            _registro1100.Value = _fiscalStore.Registro1100 ? "S" : "N";
            _registro1200.Value = _fiscalStore.Registro1200 ? "S" : "N";
            _registro1250.Value = _fiscalStore.Registro1250 ? "S" : "N";
            _registro1300.Value = _fiscalStore.Registro1300 ? "S" : "N";
            _registro1390.Value = _fiscalStore.Registro1390 ? "S" : "N";
            _registro1400.Value = _fiscalStore.Registro1400 ? "S" : "N";
            _registro1500.Value = _fiscalStore.Registro1500 ? "S" : "N";
            _registro1600.Value = ExisteMovimentosCartao();
            _registro1700.Value = _fiscalStore.Registro1700 ? "S" : "N";
            _registro1800.Value = _fiscalStore.Registro1800 ? "S" : "N";
            // A GIAF flag is S when its store list has at least one entry; an empty list gives N.
            _registro1960.Value = _fiscalStore.SpedFiscal1960List.Any() ? "S" : "N";
            _registro1970.Value = _fiscalStore.SpedFiscal1970List.Any() ? "S" : "N";
            _registro1980.Value = _fiscalStore.SpedFiscal1980List.Any() ? "S" : "N";
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Above version 16 the answer depends on whether Registros1601 has any entry; at version
        /// 16 or below it comes from the boolean Registro1600. Example: on a version above 16, with
        /// Registro1600 true but no 1601 rows, the result is N.
        /// </summary>
        public string ExisteMovimentosCartao()
        {
            if (_fiscalStore.VersaoLayoutEnum > VersaoLayoutEnum.Versao16)
            {
                if (!_fiscalStore
                .Registros1601.Any())
                {
                    return "N";
                }

                return "S";
            }

            if (!_fiscalStore.Registro1600)
            {
                return "N";
            }

            return "S";
            
        }
    }
}
