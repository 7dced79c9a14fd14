/*
 * Writes one record "2" line for each child item of dcreItemPai whose TipoItem is 1. When
 * IgnorarCustoZero is set, children with a zero unit cost are skipped. Eleven field objects are
 * refilled for each written line. Each written line increments the shared quantLinhasRegistro and
 * then goes through AppendLine, which behaves like the other records' AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCR_e.Registros
{
    internal class Registro2 : RegistroDCRE
    {
        private readonly NumericoDCRE NUM_COMPONENTE_NACIONAL = new NumericoDCRE("NUM_COMPONENTE_NACIONAL", 4, true, true, 0);
        private readonly NumericoDCRE NUM_NOTA_FISCAL = new NumericoDCRE("NUM_NOTA_FISCAL", 10, true, true, 0);
        private readonly AlphaDCRE NUM_SERIE_NF = new AlphaDCRE("NUM_SERIE_NF", 5, false, false);
        private readonly AlphaDCRE CNPJ_FORNECEDOR = new AlphaDCRE("CNPJ_FORNECEDOR", 14, false, false);
        private readonly AlphaDCRE INSCRIÇÃO_ESTADUAL = new AlphaDCRE("CNPJ_FORNECEDOR", 15, false, false);
        private readonly DataDCRE DATA_EMISSAO_NF = new DataDCRE("DATA_EMISSAO_NF", true, 8);
        private readonly AlphaDCRE ESPECIFICACAO = new AlphaDCRE("ESPECIFICACAO", 80, false, false);
        private readonly AlphaDCRE UNIDADE_COMERCIAL = new AlphaDCRE("UNIDADE_COMERCIAL", 80, false, false);
        private readonly AlphaDCRE NCM = new AlphaDCRE("NCM", 8, false, false);
        private readonly NumericoDCRE QUANTIDADE = new NumericoDCRE("ENCARGOS_SOCIAIS_TRABALHISTAS", 15, true, true,7);
        private readonly NumericoDCRE CUSTO_UNITARIO = new NumericoDCRE("ENCARGOS_SOCIAIS_TRABALHISTAS", 15, true, true,6);
        private readonly IDcreRepositorio _dcreRepositorio;

        public Registro2(IDcreRepositorio dcreRepositorio) : base("2")
        {
            _dcreRepositorio = dcreRepositorio;
            NotIncludeLineDelimiter = true;
            AddFields();
        }
        private void AddFields()
        {
            AddField<NumericoDCRE>(NUM_COMPONENTE_NACIONAL);
            AddField<NumericoDCRE>(NUM_NOTA_FISCAL);
            AddField<AlphaDCRE>(NUM_SERIE_NF);
            AddField<AlphaDCRE>(CNPJ_FORNECEDOR);
            AddField<AlphaDCRE>(INSCRIÇÃO_ESTADUAL);
            AddField<DataDCRE>(DATA_EMISSAO_NF);
            AddField<AlphaDCRE>(ESPECIFICACAO);
            AddField<AlphaDCRE>(UNIDADE_COMERCIAL);
            AddField<AlphaDCRE>(NCM);
            AddField<NumericoDCRE>(QUANTIDADE);
            AddField<NumericoDCRE>(CUSTO_UNITARIO);

        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // ToList takes a snapshot of the filtered children before the loop. Children with any
            // other TipoItem never reach this record.
            List<DCREItemFilho> dcreItensFilhos = _dcreRepositorio.dcreItemPai.DCREItensFilhos.Where(c=> c.TipoItem == 1).ToList();
            foreach (DCREItemFilho item in dcreItensFilhos)
            {
                // Skipped children increment neither quantLinhasRegistro nor Count. If
                // IgnorarCustoZero is false, zero-cost children are written like any other.
                if (_dcreRepositorio.dcreItemPai.IgnorarCustoZero && item.CustoUnitario == decimal.Zero)
                    continue;

                NUM_COMPONENTE_NACIONAL.Value = item.LineNum;
                NUM_NOTA_FISCAL.Value = item.NumNotaFiscalEntrada;
                NUM_SERIE_NF.Value = item.NumSerieNFE;
                CNPJ_FORNECEDOR.Value = item.CNPJFornecedor.NoSimbols();
                INSCRIÇÃO_ESTADUAL.Value = item.InscricaoEstadualFornecedor.NoSimbols();
                DATA_EMISSAO_NF.Value = item.DataEmissaoNFE;
                // The code and the description are joined with a hyphen. For example, "A10" and
                // "Parafuso" become "A10-Parafuso".
                ESPECIFICACAO.Value = item.CodigoItem + "-" + item.DescricaoItem;
                UNIDADE_COMERCIAL.Value = item.UnidadeCompra;
                NCM.Value = item.NCM.NoSimbols();
                QUANTIDADE.Value = item.QuantidadeUtilizada;
                CUSTO_UNITARIO.Value = item.CustoUnitario;
                // The counter is incremented before the write, as in the other records.
                _dcreRepositorio.quantLinhasRegistro++;
                AppendLine(stringBuilder);
            }
        }
        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // The leading newline separates this line from any earlier output in the same
                // builder.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(NewLineCharacter);
                }

                if (!this.NotIncludeLineDelimiter)
                {
                    stringBuilder.Append("|");
                }

                for (int i = 0; i < Campos.Count; i++)
                {
                    ICampo campo = Campos[i];
                    // removerDescricao is true here because the constructor set
                    // NotIncludeLineDelimiter.
                    bool removerDescricao = this.NotIncludeLineDelimiter;
                    ApendField(ref stringBuilder, ref campo, removerDescricao);
                }

                Count += 1;
            }
            catch (Exception ex)
            {
                // The error is wrapped with the record code "2" and keeps the inner exception.
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }
    }
}
