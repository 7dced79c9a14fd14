/*
 * Writes one fixed-width line per subcomponent of the child items whose TipoItem is 1, grouping
 * subcomponent lists by the child's LineNum. Append loads each line's values into the shared field
 * objects and calls AppendLine, which writes them in AddFields order with no pipe delimiters. Each
 * line raises the repository's quantLinhasRegistro, which Registro9 writes as its total, so this
 * record has to be appended before Registro9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCR_e.Registros
{
    internal class Registro3 : RegistroDCRE
    {
        private readonly IDcreRepositorio _dcreRepositorio;
        private const string numberZero = "0";
        /// <summary>
        /// Each field object is reused for every line. Its width is the second constructor
        /// argument, and the widths add up to 277 characters per line.
        /// </summary>
        readonly NumericoDCRE NUM_SUBCOMPONENTE_IMPORTADO = new NumericoDCRE("NUM_SUBCOMPONENTE_IMPORTADO", 4);
        readonly NumericoDCRE NUM_COMPONENTE_NACIONAL = new NumericoDCRE("NUM_COMPONENTE_NACIONAL", 4);
        readonly AlphaDCRE IN_BASE_CALCULO = new AlphaDCRE("IN_BASE_CALCULO", 1);
        readonly AlphaDCRE IN_IMP_DIRETA = new AlphaDCRE("IN_IMP_DIRETA", 1);
        readonly AlphaDCRE IN_COM_SUSPENSAO = new AlphaDCRE("IN_COM_SUSPENSAO", 1);
        readonly NumericoDCRE NUM_DI = new NumericoDCRE("NUM_DI", 10);
        readonly NumericoDCRE NUM_ADICAO = new NumericoDCRE("NUM_ADICAO", 3);
        readonly NumericoDCRE NUM_ITEM = new NumericoDCRE("NUM_ITEM", 2);
        readonly NumericoDCRE NUM_NOTA_FISCAL = new NumericoDCRE("NUM_NOTA_FISCAL", 10);
        readonly AlphaDCRE NUM_SERIE_NF = new AlphaDCRE("NUM_SERIE_NF", 5);
        readonly AlphaDCRE CNPJ_FORNECEDOR = new AlphaDCRE("CNPJ_FORNECEDOR", 14);
        readonly AlphaDCRE INSCRIÇÃO_ESTADUAL = new AlphaDCRE("INSCRIÇÃO_ESTADUAL", 15);
        readonly DataDCRE DATA_EMISSAO_NF = new DataDCRE("DATA_EMISSAO_NF");
        readonly AlphaDCRE ESPECIFICACAO = new AlphaDCRE("ESPECIFICACAO", 80);
        readonly AlphaDCRE UNIDADE_COMERCIAL = new AlphaDCRE("UNIDADE_COMERCIAL", 80);
        readonly AlphaDCRE NCM = new AlphaDCRE("NCM", 8);
        readonly NumericoDCRE QUANTIDADE = new NumericoDCRE("QUANTIDADE", 15, true, true, 7);
        readonly AlphaDCRE IN_REDUÇÃO_II = new AlphaDCRE("IN_REDUÇÃO_II", 1);
        readonly NumericoDCRE CUSTO_UNITARIO = new NumericoDCRE("CUSTO_UNITARIO", 15, true, true, 6);

        /// <summary>
        /// NotIncludeLineDelimiter true drops the leading pipe and is also passed to ApendField as
        /// the field-delimiter flag.
        /// </summary>
        public Registro3(IDcreRepositorio dcreRepositorio) : base("3")
        {
            _dcreRepositorio = dcreRepositorio;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        /// <summary>
        /// AppendLine writes Campos by index, so the order of these calls is the column order of
        /// the line.
        /// </summary>
        private void AddFields()
        {
            AddField(this.NUM_SUBCOMPONENTE_IMPORTADO);
            AddField(this.NUM_COMPONENTE_NACIONAL);
            AddField(this.IN_BASE_CALCULO);
            AddField(this.IN_IMP_DIRETA);
            AddField(this.IN_COM_SUSPENSAO);
            AddField(this.NUM_DI);
            AddField(this.NUM_ADICAO);
            AddField(this.NUM_ITEM);
            AddField(this.NUM_NOTA_FISCAL);
            AddField(this.NUM_SERIE_NF);
            AddField(this.CNPJ_FORNECEDOR);
            AddField(this.INSCRIÇÃO_ESTADUAL);
            AddField(this.DATA_EMISSAO_NF);
            AddField(this.ESPECIFICACAO);
            AddField(this.UNIDADE_COMERCIAL);
            AddField(this.NCM);
            AddField(this.QUANTIDADE);
            AddField(this.IN_REDUÇÃO_II);
            AddField(this.CUSTO_UNITARIO);

        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only children with TipoItem 1 are read here; Registro4 takes TipoItem 2.
            List<DCREItemFilho> listaFilhos = _dcreRepositorio.dcreItemPai.DCREItensFilhos.Where(c => c.TipoItem == 1).ToList();
            // Groups by child LineNum: two children sharing LineNum 10 have their subcomponents
            // merged under key 10, in child order.
            Dictionary<int, List<DCREItemFilhoSubcomponente>> _MapSubComponentsAdded = new Dictionary<int, List<DCREItemFilhoSubcomponente>>();
            foreach (DCREItemFilho dcreItemFilho in listaFilhos)
            {
                var lineNum = dcreItemFilho.LineNum;

                // The first child for a LineNum stores the list its property returns; later ones
                // AddRange into that stored list.
                if (_MapSubComponentsAdded.Any(c => c.Key == lineNum))
                    _MapSubComponentsAdded.Where(c => c.Key == lineNum).FirstOrDefault().Value.AddRange(dcreItemFilho.DCREItensFilhosSubcomponentes);
                else
                    _MapSubComponentsAdded.Add(lineNum, dcreItemFilho.DCREItensFilhosSubcomponentes);
            }

            foreach (var item in _MapSubComponentsAdded)
            {
                foreach (var dcreItemFilho in item.Value)
                {
                    // Every field is reassigned on each pass. A new field left unset here would
                    // repeat the previous line's value.
                    NUM_SUBCOMPONENTE_IMPORTADO.Value = dcreItemFilho.LineNum;
                    NUM_COMPONENTE_NACIONAL.Value = item.Key;
                    IN_BASE_CALCULO.Value = dcreItemFilho.IndicadorBaseCalculoII;
                    IN_IMP_DIRETA.Value = dcreItemFilho.IndicadorImportDireta;
                    IN_COM_SUSPENSAO.Value = dcreItemFilho.IndicadorUtilizacaoComSuspensao;
                    // Import document numbers apply only to direct imports; otherwise they are 0,
                    // which NumericoDCRE renders as all zeros. Convert.ToDecimal parses with the
                    // current culture.
                    NUM_DI.Value = dcreItemFilho.EImportacaoDireta() ? Convert.ToDecimal(GetValidNumber(dcreItemFilho.NumDI)) : 0;
                    NUM_ADICAO.Value = dcreItemFilho.EImportacaoDireta() ? Convert.ToDecimal(GetValidNumber(dcreItemFilho.NumAdicaoDI)) : 0;
                    NUM_ITEM.Value = dcreItemFilho.EImportacaoDireta() ? Convert.ToDecimal(GetValidNumber(dcreItemFilho.NumComponenteImportado)) : 0;
                    // The invoice columns are the mirror case: they are filled only for items that
                    // are not direct imports. Otherwise they are zero or empty, and empty Alpha
                    // columns render as spaces.
                    NUM_NOTA_FISCAL.Value = !dcreItemFilho.EImportacaoDireta() ? Convert.ToDecimal(dcreItemFilho.NumNotaFiscalEntrada) : 0;
                    NUM_SERIE_NF.Value = !dcreItemFilho.EImportacaoDireta() ? dcreItemFilho.NumSerieNFE.ToString() : string.Empty;
                    CNPJ_FORNECEDOR.Value = !dcreItemFilho.EImportacaoDireta() ? dcreItemFilho.CNPJFornecedor.NoSimbols() : string.Empty;
                    // Unlike the columns around it, the state registration is filled for direct
                    // imports too.
                    INSCRIÇÃO_ESTADUAL.Value = dcreItemFilho.InscricaoEstadualFornecedor.NoSimbols();
                    // DateTime.MinValue makes DataDCRE print "00000000" instead of a date.
                    DATA_EMISSAO_NF.Value = !dcreItemFilho.EImportacaoDireta() ? dcreItemFilho.DataEmissaoNFE : DateTime.MinValue;
                    // Code and description are joined by a hyphen, and AlphaDCRE then fits the
                    // result to 80 characters.
                    ESPECIFICACAO.Value = dcreItemFilho.CodigoItem + "-" + dcreItemFilho.DescricaoItem;
                    UNIDADE_COMERCIAL.Value = dcreItemFilho.UnidadeCompra;
                    NCM.Value = dcreItemFilho.NCM.NoSimbols();
                    QUANTIDADE.Value = dcreItemFilho.QuantidadeUtilizada;
                    IN_REDUÇÃO_II.Value = dcreItemFilho.IndicadorReducaoII;
                    CUSTO_UNITARIO.Value = dcreItemFilho.CustoUnitario;
                    this._dcreRepositorio.quantLinhasRegistro++;
                    this.AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Only null and empty become "0". Whitespace or other non-digit text is returned unchanged
        /// and makes Convert.ToDecimal throw.
        /// </summary>
        private string GetValidNumber(string numDI)
        {
            return numDI == null || numDI == string.Empty
                ? 0.ToString()
                : numDI;
        }

        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // The newline goes only before a line that follows existing text, so the output
                // has no leading or trailing newline.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(NewLineCharacter);

                if (NotIncludeLineDelimiter == false)
                    stringBuilder.Append("|");

                var fieldCount = this.Campos.Count;

                for (var fieldPosition = 0; fieldPosition < this.Campos.Count; fieldPosition++)
                {

                    var campo = this.Campos[fieldPosition];
                    // The line-delimiter flag is passed as ApendField's field-delimiter switch, so
                    // one setting governs both.
                    var NotIncludeFieldDelimiter = this.NotIncludeLineDelimiter;

                    this.ApendField(ref stringBuilder, ref campo, NotIncludeFieldDelimiter);

                }
                Count++;
            }
            catch (Exception exception)
            {
                // Wraps the failure, including NumericoDCRE's per-field FormatException, with the
                // record's _registro value.
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", exception);
            }
        }

    }
}
