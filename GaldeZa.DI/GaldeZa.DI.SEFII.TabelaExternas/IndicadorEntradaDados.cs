/*
 * Lookup table keyed by IndicadorEntradaDadosEnum, seeded with three ways data can enter: typing,
 * text-file import and text-file validation.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public class IndicadorEntradaDados : TableAdapterDomain<IndicadorEntradaDadosEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorEntradaDados";
        }

        public IndicadorEntradaDados() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorEntradaDados_OnBeforeLoadValues;

        }

        private void IndicadorEntradaDados_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Rebuilt on each OnBeforeLoadValues event, replacing whatever list InicialValues held
            // before.
            InicialValues = new List<TableAdapter>
            {
                new IndicadorEntradaDados()  {ID = IndicadorEntradaDadosEnum.DigitacaoDados, Description = "Digitação de dados"},
                new IndicadorEntradaDados() {ID = IndicadorEntradaDadosEnum.ImportacaoArquivoTxt, Description = "Importação de arquivos texto"},
                new IndicadorEntradaDados() {ID = IndicadorEntradaDadosEnum.ValidacaoArquivoTxt, Description = "Validação de arquivos texto"}
            };
        }

        public IndicadorEntradaDados(IndicadorEntradaDados pIndicadorEntradaDados) : this()
        {
            CopyBy(pIndicadorEntradaDados);
        }
    }
}
