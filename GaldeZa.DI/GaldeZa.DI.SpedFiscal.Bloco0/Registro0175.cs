/*
 * Writes the 0175 lines that record earlier values of a participant's registration data.
 * Registro0150 calls the three-argument Append once for each participant it writes. That method
 * looks up the change period for the establishment and walks that participant's change entries.
 * For each entry it emits one line per field whose old value is present and differs from the
 * current one. Every line reuses the same three field objects and sets the field number and old
 * content just before it is written.
 */
using System;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0175 : Sped.Registro, Sped.IRegistroIParticipante
    {
        private readonly IFiscalStore _storeFiscal;

        /// <summary>
        /// DT_ALT takes each change entry's DataInicial, and every line emitted for that entry
        /// carries the same date.
        /// </summary>
        private readonly Sped.Campos.NumericoData _dataAlteracao = new Sped.Campos.NumericoData("DT_ALT", true);
        private readonly Sped.Campos.Alpha _numeroCampo = new Sped.Campos.Alpha("NR_CAMPO", 2, false, false);
        private readonly Sped.Campos.Alpha _conteudoCampo = new Sped.Campos.Alpha("CONT_ANT", 100, false, false);

        public Registro0175(IFiscalStore fiscalStore) : base("0175")
        {
            _storeFiscal = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField<Sped.Campos.NumericoData>(_dataAlteracao);
            AddField<Sped.Campos.Alpha>(_numeroCampo);
            AddField<Sped.Campos.Alpha>(_conteudoCampo);
        }

        /// <summary>
        /// Writes one line from whatever the three fields currently hold, without reading the
        /// store.
        /// </summary>
        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);
        }

        public void Append(Sped.IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento, Sped.Participante participante)
        {
            // Only the first change period whose EntidadeId matches the establishment code is
            // used. If there is none, nothing is written for this participant.
            var alteracaoParticipanteperiodo = _storeFiscal.AlteracaoParticipantePeriodoList.FirstOrDefault(c => c.EntidadeId == estabelecimento.Codigo);
            if (alteracaoParticipanteperiodo == null)
            {
                return;
            }

            // Change entries are matched to the participant by CardCode, not by the Codigo used to
            // group participants in Registro0150.
            var alteracoesParticipantes = alteracaoParticipanteperiodo.Participantes.Where(c => c.CardCode == participante.CardCode);
            foreach (var alteracao in alteracoesParticipantes)
            {
                _dataAlteracao.Value = alteracao.DataInicial;
                // A line is written only when the old value is non-empty and differs from the
                // current one ignoring letter case. For example, old "Loja A" against current
                // "LOJA A" writes nothing. Old "Loja A" against current "Loja B" writes NR_CAMPO
                // "03" with CONT_ANT "Loja A".
                if (!string.Equals(alteracao.CardNameAtual, alteracao.CardNameAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.CardNameAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Nome;
                    // The old name, address and bairro are trimmed at both ends before writing;
                    // the other old values are written as stored.
                    _conteudoCampo.Value = alteracao.CardNameAntigo.TrimStart().TrimEnd();
                    AppendLine(stringBuilder);
                }

                // The country is compared with != instead of the case-insensitive string check
                // used for the other fields. The inner test skips the line when the old value's
                // text form is empty.
                if (alteracao.PaisAtual != alteracao.PaisAntigo)
                {
                    if (!string.IsNullOrEmpty(alteracao.PaisAntigo.ToString()))
                    {
                        _numeroCampo.Value = NumeroCampo.Pais;
                        _conteudoCampo.Value = alteracao.PaisAntigo;
                        AppendLine(stringBuilder);
                    }
                }

                if (!string.Equals(alteracao.CnpjAtual, alteracao.CnpjAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.CnpjAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Cnpj;
                    _conteudoCampo.Value = alteracao.CnpjAntigo;
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.CpfAtual, alteracao.CpfAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.CpfAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Cpf;
                    _conteudoCampo.Value = alteracao.CpfAntigo;
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.MunicipioAtual, alteracao.MunicipioAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.MunicipioAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Municipio;
                    _conteudoCampo.Value = alteracao.MunicipioAntigo;
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.SuframaAtual, alteracao.SuframaAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.SuframaAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Suframa;
                    _conteudoCampo.Value = alteracao.SuframaAntigo;
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.EnderecoAtual, alteracao.EnderecoAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.EnderecoAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Endereco;
                    _conteudoCampo.Value = alteracao.EnderecoAntigo.TrimStart().TrimEnd();
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.NumeroAtual, alteracao.NumeroAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.NumeroAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Numero;
                    _conteudoCampo.Value = alteracao.NumeroAntigo;
                    AppendLine(stringBuilder);
                }

                if (!string.Equals(alteracao.BairroAtual, alteracao.BairroAntigo, StringComparison.OrdinalIgnoreCase) &&
                    !string.IsNullOrEmpty(alteracao.BairroAntigo))
                {
                    _numeroCampo.Value = NumeroCampo.Bairro;
                    _conteudoCampo.Value = alteracao.BairroAntigo.TrimStart().TrimEnd();
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>
        /// Each code matches the position of the same field in Registro0150's registration order,
        /// counting the record code as 01. For example, NOME is 03 and BAIRRO is 13. IE (07) and
        /// COMPL (12) have no entry, so changes to them produce no line.
        /// </summary>
        private struct NumeroCampo
        {
            internal const string Nome = "03";
            internal const string Pais = "04";
            internal const string Cnpj = "05";
            internal const string Cpf = "06";
            internal const string Municipio = "08";
            internal const string Suframa = "09";
            internal const string Endereco = "10";
            internal const string Numero = "11";
            internal const string Bairro = "13";
        }
    }
}
