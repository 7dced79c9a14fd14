/*
 * Writes one record "1" line for each entry in dcreItemPai.DCREItemModelosDiferentes. Four fields
 * are refilled per entry, and the line is written with the same AppendLine logic as Registro0. If
 * the collection is empty, no line is written and neither counter changes.
 */
using System;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCR_e.Registros
{
    internal class Registro1 : RegistroDCRE
    {
        private readonly NumericoDCRE NUM_MODELO = new NumericoDCRE("NUM_MODELO", 4, true, true, 0);
        private readonly AlphaDCRE DESCRICAO = new AlphaDCRE("DESCRICAO", 80, false, false);
        private readonly NumericoDCRE PRECO_VENDA = new NumericoDCRE("PRECO_VENDA", 15, true, true, 2);
        private readonly AlphaDCRE COD_INTERNO = new AlphaDCRE("COD_INTERNO", 15, false, false);
        private readonly IDcreRepositorio _dcreRepositorio;

        public Registro1(IDcreRepositorio dcreRepositorio) : base("1")
        {
            _dcreRepositorio = dcreRepositorio;
            // This drops the leading "|" and makes ApendField receive removerDescricao = true, as
            // in Registro0.
            NotIncludeLineDelimiter = true;
            AddFields();
        }
        private void AddFields()
        {
            AddField<NumericoDCRE>(NUM_MODELO);
            AddField<AlphaDCRE>(DESCRICAO);
            AddField<NumericoDCRE>(PRECO_VENDA);
            AddField<AlphaDCRE>(COD_INTERNO);
        }
        /// <summary>
        /// chaveRegistroSuperior is ignored. Every line comes from the parent item held by the
        /// shared repository.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (DCREItemModeloDiferente item in _dcreRepositorio.dcreItemPai.DCREItemModelosDiferentes)
            {
                // NUM_MODELO takes the entry's CodigoItem, not a position in the loop.
                NUM_MODELO.Value = item.CodigoItem;
                DESCRICAO.Value = item.DescricaoItem;
                PRECO_VENDA.Value = item.PrecoVenda;
                COD_INTERNO.Value = item.CodInterno;
                // quantLinhasRegistro grows once per entry; for example, three entries add three.
                _dcreRepositorio.quantLinhasRegistro++;
                AppendLine(stringBuilder);
            }

        }
        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // The newline is a separator. Because record 0 already wrote into this builder,
                // each line of this record starts on a new line.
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
                    bool removerDescricao = this.NotIncludeLineDelimiter;
                    ApendField(ref stringBuilder, ref campo, removerDescricao);
                }

                Count += 1;
            }
            catch (Exception ex)
            {
                // The error is wrapped with the record code "1" and keeps the inner exception.
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }
    }
}
