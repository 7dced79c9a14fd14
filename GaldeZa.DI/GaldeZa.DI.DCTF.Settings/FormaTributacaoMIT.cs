/*
 * Supplies the fixed list of options keyed by FormaTributacaoMITEnum as a TableAdapterDomain
 * stored under the table name in Definition. The constructor subscribes a handler to
 * OnBeforeLoadValues. Whenever that event fires, the handler replaces InicialValues with seven new
 * instances, each pairing one enum member with its label from Definition. The labels are public
 * static fields, so they can be read without creating an instance.
 */
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class FormaTributacaoMIT : TableAdapterDomain<FormaTributacaoMITEnum>
    {
        #region Definição da DI
        public struct Definition
        {
            public static readonly string TableName = "FormaTributacaoMITEnum";
            public static readonly string DescricaoRealAnual = "Real Anual";
            public static readonly string DescricaoRealTrimestral = "Real Trimestral";
            public static readonly string DescricaoPresumido = "Presumido";
            public static readonly string DescricaoArbitrado = "Arbitrado";
            public static readonly string DescricaoImuneIRPJ = "Imune do IRPJ";
            public static readonly string DescricaoIsentaIRPJ = "Isenta do IRPJ";
            public static readonly string DescricaoOptantePeloSimplesNacional = "Optante pelo Simples Nacional";
        }
        #endregion

        public FormaTributacaoMIT() : base(Definition.TableName)
        {
            // Subscribing in the constructor gives every instance its own handler, including the
            // instances created inside the handler's list.
            OnBeforeLoadValues += FormaTributacaoLucro_OnBeforeLoadValues;
        }

        private void FormaTributacaoLucro_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // A fresh list is built on each firing rather than appended to, so repeated loads do
            // not pile up entries; entries appear in the order written here.
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.RealAnual, Description = Definition.DescricaoRealAnual},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.RealTrimestral, Description = Definition.DescricaoRealTrimestral},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.Presumido, Description = Definition.DescricaoPresumido},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.Arbitrado, Description = Definition.DescricaoArbitrado},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.ImuneIRPJ, Description = Definition.DescricaoImuneIRPJ},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.IsentaIRPJ, Description = Definition.DescricaoIsentaIRPJ},
                new FormaTributacaoMIT(){ID = FormaTributacaoMITEnum.OptantePeloSimplesNacional, Description = Definition.DescricaoOptantePeloSimplesNacional},
            };
        }
    }
}
