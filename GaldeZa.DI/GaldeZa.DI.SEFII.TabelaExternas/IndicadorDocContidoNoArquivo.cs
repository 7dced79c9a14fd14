/*
 * Supplies the fixed rows of a lookup table of document-in-file indicators. The constructor
 * registers a handler that runs before values are loaded. That handler fills InicialValues with
 * ten entries, each pairing an IndicadorDocContidoNoArquivoEnum member with a Portuguese
 * description. Each seed entry is itself an instance of this class, so building one also
 * subscribes the same handler on that entry.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public class IndicadorDocContidoNoArquivo : TableAdapterDomain<IndicadorDocContidoNoArquivoEnum>
    {
        /// <summary>
        /// Holds the table name handed to the base constructor; both constructors reach it, the
        /// copy constructor through this().
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "IndicadorDocContidoNoArquivo";
        }

        public IndicadorDocContidoNoArquivo() : base(Definition.TableName)
        {
            // Subscribing here means every instance, including the seed entries and copies, loads
            // the same ten rows.
            OnBeforeLoadValues += IndicadorDocContidoNoArquivo_OnBeforeLoadValues;
        }

        /// <summary>
        /// Chains to this() first so the load handler is attached before CopyBy brings over the
        /// source's values.
        /// </summary>
        public IndicadorDocContidoNoArquivo(IndicadorDocContidoNoArquivo pIndicadorDocContidoNoArquivo) : this()
        {
            CopyBy(pIndicadorDocContidoNoArquivo);
        }

        /// <summary>
        /// Builds a new list on every call, so each load replaces the seed rows instead of adding
        /// to an earlier set; the entries keep the order they are written in.
        /// </summary>
        private void IndicadorDocContidoNoArquivo_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter> {
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.DocumentoDigitalEmitidoEmArquivo, Description = "Documento Digital emitido em arquivo"},
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.TranscricaoDocumentoEmissaoPropria, Description = "Transcrição documento de emissão própria"},
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.TranscricaoDocumentoEmissaoTerceiro, Description = "Transcrição de documento emitidos por terceiros " },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.TranscDocCapturadoPorDigitalizacao, Description = "Transcrição de documento capturado por digitalização" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.TranscricaoDocEmitidoEquipEspecializado, Description = "Transcrição de documento emitidos por equipamento especializado" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.LivroResultadoObrigacoes, Description = "Livro de resultado e obrigrações" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.LivrosMapasControles, Description = "Livro e mapas de controle" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.GuiasInformEconomicasFiscais, Description = "Guias de informações econômicas e fiscais" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.LivrosContabilidade, Description = "Livros da contabilidade" },
                new IndicadorDocContidoNoArquivo { ID = IndicadorDocContidoNoArquivoEnum.ExtratoDocumento, Description = "Extrato de documentos" }
            };
        }
    }
}
