/*
 * Declares two TableAdapterDomain lists of the same shape: TipoConhecimento keyed by
 * TipoConhecimentoEnum and DeclaracaoExportacaoTipo keyed by DeclaracaoExportacaoTipoEnum. Each
 * constructor hooks OnBeforeLoadValues, and each handler replaces InicialValues with one new
 * instance per listed member. Here the labels are written inline, while the other domain lists
 * keep theirs in Definition. TipoConhecimento also has a copy constructor that runs the default
 * constructor first and then copies from the source.
 */
using Obberel.DI;
namespace GaldeZa.DI.DeclaracaoExportacoes
{
    /// <summary>
    /// Holds twenty-two entries, ending with OUTROS; Definition carries only the table name.
    /// </summary>
    public class TipoConhecimento : TableAdapterDomain<TipoConhecimentoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "TipoConhecimento";
        }
        public TipoConhecimento() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoConhecimento_OnBeforeLoadValues;
        }

        /// <summary>
        /// Labels are literals, so changing one means editing it here; the whole list is rebuilt on
        /// each firing, in the order written.
        /// </summary>
        private void TipoConhecimento_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new TipoConhecimento(){ID = TipoConhecimentoEnum.AWB, Description = "AWB"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.MAWB, Description = "MAWB"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.HAWB, Description = "HAWB"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.COMAT, Description = "COMAT"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.REXPRESSAS, Description = "R. EXPRESSAS"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.ETIQREXPRESSAS, Description = "ETIQ. REXPRESSAS"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.HREXPRESSAS, Description = "HR. EXPRESSAS"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.AV7, Description = "AV7"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.BL, Description = "BL"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.MBL, Description = "MBL"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.HBL, Description = "HBL"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.CRT, Description = "CRT"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.DSIC, Description = "DSIC"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.COMATBL, Description = "COMAT BL"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.RWB, Description = "RWB"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.HRWB, Description = "HRWB"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.TIFDTA, Description = "TIF/DTA"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.CP2, Description = "CP2"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.NAOIATA, Description = "NÃO IATA"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.MNAOIATA, Description = "MNAO IATA"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.HNAOIATA, Description = "HNAO IATA"},
                new TipoConhecimento(){ID = TipoConhecimentoEnum.OUTROS, Description = "OUTROS"}

            };
        }
        /// <summary>
        /// Chains to this() first, so the copy has its OnBeforeLoadValues handler attached, then
        /// passes the source to CopyBy. Without the chain the copy would have no handler to fill
        /// InicialValues.
        /// </summary>
        public TipoConhecimento(TipoConhecimento pTipoConhecimento) : this()
        {
            CopyBy(pTipoConhecimento);
        }
    }

    /// <summary>
    /// Same pattern as TipoConhecimento but with three members and no copy constructor.
    /// </summary>
    public class DeclaracaoExportacaoTipo : TableAdapterDomain<DeclaracaoExportacaoTipoEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "DeclaracaoExportacaoTipo";
        }
        public DeclaracaoExportacaoTipo() : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoDocumentoEnum_OnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with three entries on every firing, each with an inline label.
        /// </summary>
        private void TipoDocumentoEnum_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new System.Collections.Generic.List<TableAdapter>
            {
                new DeclaracaoExportacaoTipo(){ID = DeclaracaoExportacaoTipoEnum.DeclaracaoExportacao, Description = "Declaração de Exportação"},
                new DeclaracaoExportacaoTipo(){ID = DeclaracaoExportacaoTipoEnum.DeclaracaoSimplificadaExportacao, Description = "Declaração Simplificada de Exportação"},
                new DeclaracaoExportacaoTipo(){ID = DeclaracaoExportacaoTipoEnum.DeclaracaoUnicaExportacao, Description = "Declaração Única de Exportação"},};
        }
    }
}
