/*
 * Writes the single record "0" line of the DCR-e file from the repository's parent item,
 * dcreItemPai. Append copies fifteen values from that item into this record's field objects. It
 * then increments the repository's shared quantLinhasRegistro counter and calls AppendLine.
 * AppendLine writes the fields in Campos order. It puts a newline before the line only when output
 * already exists, and it omits the leading "|" because NotIncludeLineDelimiter is set. The field
 * objects are reused between calls, so they hold whatever values the last Append assigned.
 */
using System;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros;
using GaldeZa.DI.DCR_e.Registros.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCR_e.Registros
{
    internal class Registro0 : RegistroDCRE
    {
        private readonly AlphaDCRE CNPJ_ESTABELECIMENTO = new AlphaDCRE("CNPJ_ESTABELECIMENTO", 14, false, false);
        private readonly AlphaDCRE CPF_REPRESENTANTE_LEGAL = new AlphaDCRE("CPF_REPRESENTANTE_LEGAL", 11, false, false);
        private readonly AlphaDCRE PPB = new AlphaDCRE("PPB", 80, false, false);
        private readonly AlphaDCRE DENOMINACAO_PRODUTO = new AlphaDCRE("DENOMINACAO_PRODUTO", 80, false, false);
        private readonly AlphaDCRE NCM = new AlphaDCRE("NCM", 8, false, false);
        private readonly AlphaDCRE UNIDADE = new AlphaDCRE("UNIDADE", 80, false, false);
        private readonly NumericoDCRE PESO_BRUTO = new NumericoDCRE("PESO_BRUTO", 14, true, true, 5);
        private readonly NumericoDCRE SALARIOS_ORDENADOS = new NumericoDCRE("SALARIOS_ORDENADOS", 15, true, true, 2);
        private readonly NumericoDCRE ENCARGOS_SOCIAIS_TRABALHISTAS = new NumericoDCRE("ENCARGOS_SOCIAIS_TRABALHISTAS", 15, true, true, 2);
        private readonly AlphaDCRE TIPO_DCR = new AlphaDCRE("TIPO_DCR", 1, false, false);
        private readonly AlphaDCRE NR_DCR_E_ANTERIOR = new AlphaDCRE("NR_DCR_E_ANTERIOR", 10, false, false);
        private readonly AlphaDCRE NR_PROCESSO = new AlphaDCRE("NR_PROCESSO", 17, false, false);
        private readonly AlphaDCRE NR_VERSAO_PGD = new AlphaDCRE("NR_VERSAO_PGD", 4, false, false);
        private readonly AlphaDCRE IN_ORIGEM_DCR = new AlphaDCRE("IN_ORIGEM_DCR", 1, false, false);
        private readonly AlphaDCRE TIPO_COEFICIENTE_DCR_E = new AlphaDCRE("TIPO_COEFICIENTE_DCR_E", 1, false, false);
        /// <summary>
        /// The repository is shared with the other records in the block. Its dcreItemPai supplies
        /// every value, and its quantLinhasRegistro counts lines written across all records.
        /// </summary>
        private readonly IDcreRepositorio _dcreRepositorio;

        public Registro0(IDcreRepositorio dcreRepositorio) : base("0")
        {
            _dcreRepositorio = dcreRepositorio;
            // With this flag true, AppendLine skips the leading "|" and passes removerDescricao =
            // true to ApendField for every field.
            NotIncludeLineDelimiter = true;
            AddFields();
        }
        private void AddFields()
        {
            AddField<AlphaDCRE>(CNPJ_ESTABELECIMENTO);
            AddField<AlphaDCRE>(CPF_REPRESENTANTE_LEGAL);
            AddField<AlphaDCRE>(PPB);
            AddField<AlphaDCRE>(DENOMINACAO_PRODUTO);
            AddField<AlphaDCRE>(NCM);
            AddField<AlphaDCRE>(UNIDADE);
            AddField<NumericoDCRE>(PESO_BRUTO);
            AddField<NumericoDCRE>(SALARIOS_ORDENADOS);
            AddField<NumericoDCRE>(ENCARGOS_SOCIAIS_TRABALHISTAS);
            AddField<AlphaDCRE>(TIPO_DCR);
            AddField<AlphaDCRE>(NR_DCR_E_ANTERIOR);
            AddField<AlphaDCRE>(NR_PROCESSO);
            AddField<AlphaDCRE>(NR_VERSAO_PGD);
            AddField<AlphaDCRE>(IN_ORIGEM_DCR);
            AddField<AlphaDCRE>(TIPO_COEFICIENTE_DCR_E);
        }
        /// <summary>
        /// Writes exactly one line per call. chaveRegistroSuperior is not used, and a null
        /// dcreItemPai would throw here, before AppendLine's try block.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            CNPJ_ESTABELECIMENTO.Value = _dcreRepositorio.dcreItemPai.CnpjEstabelecimento.NoSimbols();
            CPF_REPRESENTANTE_LEGAL.Value = _dcreRepositorio.dcreItemPai.CPFRepresentante.NoSimbols();
            PPB.Value = _dcreRepositorio.dcreItemPai.PPB;
            DENOMINACAO_PRODUTO.Value = _dcreRepositorio.dcreItemPai.DescricaoItem;
            NCM.Value = _dcreRepositorio.dcreItemPai.NCM.NoSimbols();
            UNIDADE.Value = _dcreRepositorio.dcreItemPai.UNVenda;
            PESO_BRUTO.Value = _dcreRepositorio.dcreItemPai.PesoBruto;
            SALARIOS_ORDENADOS.Value = _dcreRepositorio.dcreItemPai.SalariosOrdenados;
            ENCARGOS_SOCIAIS_TRABALHISTAS.Value = _dcreRepositorio.dcreItemPai.EngargosSociaisTrabalhistas;
            TIPO_DCR.Value = _dcreRepositorio.dcreItemPai.TipoDCRE;
            NR_DCR_E_ANTERIOR.Value = _dcreRepositorio.dcreItemPai.NumDCREAnterior;
            NR_PROCESSO.Value = _dcreRepositorio.dcreItemPai.NumProcesso;
            NR_VERSAO_PGD.Value = _dcreRepositorio.dcreItemPai.NumVersaoPGD;
            // IndicadorOrigemDCRE is converted with ToString, so the field receives that member's
            // string form rather than the value itself.
            IN_ORIGEM_DCR.Value = _dcreRepositorio.dcreItemPai.IndicadorOrigemDCRE.ToString();
            TIPO_COEFICIENTE_DCR_E.Value = _dcreRepositorio.dcreItemPai.TipoCoeficienteDCR;
            // The shared counter is incremented before the line is written, so it has already
            // counted the line if AppendLine then throws.
            _dcreRepositorio.quantLinhasRegistro++;
            AppendLine(stringBuilder);
        }
        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // A newline goes in only when the builder is non-empty. Lines are separated, not
                // terminated, and the first line of the output has no blank line before it.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(NewLineCharacter);
                }

                // This record's constructor sets NotIncludeLineDelimiter to true, so this branch
                // is never taken here.
                if (!this.NotIncludeLineDelimiter)
                {
                    stringBuilder.Append("|");
                }

                // Fields are emitted in Campos index order. This loop adds no separator between
                // them, so any padding or spacing comes from ApendField.
                for (int i = 0; i < Campos.Count; i++)
                {
                    ICampo campo = Campos[i];
                    bool removerDescricao = this.NotIncludeLineDelimiter;
                    ApendField(ref stringBuilder, ref campo, removerDescricao);
                }

                // Count rises once per line actually completed, unlike quantLinhasRegistro, which
                // was incremented before the write.
                Count += 1;
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException. The message adds the record
                // code from _registro.Value, which is "0" for this class.
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }
    }
}
