/*
 * Writes one 0150 line for each distinct participant code of a given establishment, followed by
 * that participant's 0175 change lines. The public two-argument Append stores the establishment
 * and then runs the override. The override filters the store's participants by that establishment
 * and groups them by code. For each code, SetParticipante fills the shared field objects before
 * the line is written. Afterwards every registered child record is called with the establishment
 * and the participant.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0150 : Sped.Registro, Sped.IRegistroEstabelecimento
    {
        /// <summary>
        /// Matches the 60-character limit given to the COMPL field below.
        /// </summary>
        private const int _tamanhoComplemento = 60;
        private readonly IFiscalStore _storeFiscal;
        /// <summary>
        /// Set by the two-argument Append and read by the override, so the override relies on that
        /// overload having run first.
        /// </summary>
        private Sped.Models.Estabelecimento _estabelecimento;
        private readonly Alpha _codigo = new Alpha("COD_PART", 60, false, isMandatory: true);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, isMandatory: true);
        private readonly Numerico _codigoPais = new Numerico("COD_PAIS", 5, false, false);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, false);
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11, false);
        private readonly AlphaCodigoIndentificacao _ie = new AlphaCodigoIndentificacao("IE", false);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly NumericoCodigoIdentificacao _suframa = new NumericoCodigoIdentificacao("SUFRAMA", 9, false);
        private readonly Alpha _endereco = new Alpha("END", 60, false, false);
        private readonly Alpha _mumero = new Alpha("NUM", 10, false, false);
        private readonly Alpha _complemento = new Alpha("COMPL", 60, false, false);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 60, false, false);

        public Registro0150(IFiscalStore storeFiscal, Registro0175 registroFilho) : base("0150")
        {
            _storeFiscal = storeFiscal;
            AddRecord<Registro0175>(registroFilho);
            AddFields();
        }

        private void AddFields()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_nome);
            AddField<Numerico>(_codigoPais);
            AddField<NumericoCodigoIdentificacao>(_cnpj);
            AddField<NumericoCodigoIdentificacao>(_cpf);
            AddField<AlphaCodigoIndentificacao>(_ie);
            AddField<NumericoCodigoIdentificacao>(_codigoMunicipio);
            AddField<NumericoCodigoIdentificacao>(_suframa);
            AddField<Alpha>(_endereco);
            AddField<Alpha>(_mumero);
            AddField<Alpha>(_complemento);
            AddField<Alpha>(_bairro);
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Grouping by Codigo keeps one line per participant code. For example, two store
            // entries with code "C1" for the same establishment produce a single 0150 line.
            var participantes = _storeFiscal.Participantes.Where(c => c.EstabelecimentoId == _estabelecimento.Codigo).GroupBy(c => c.Codigo);
            foreach (var group in participantes)
            {
                // Only the first participant of each code group is written; later entries with the
                // same code are dropped.
                var participante = group.FirstOrDefault();
                if (participante != null)
                {
                    SetParticipante(participante);
                    AppendLine(stringBuilder);
                    // Child lines follow their parent line directly. Every child registered here
                    // is cast to IRegistroIParticipante, so a child without that interface throws
                    // InvalidCastException.
                    foreach (Sped.IRegistro registro in Registros)
                    {
                        ((Sped.IRegistroIParticipante)registro).Append(stringBuilder, _estabelecimento, participante);
                    }
                }
            }
        }

        public void Append(Sped.IStringBuilder stringBuilder, Sped.Models.Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }

        private void SetParticipante(Sped.Participante participante)
        {
            _codigo.Value = participante.Codigo;
            _nome.Value = participante.Nome;
            _codigoPais.Value = participante.CodigoPais;
            // These four are cleared first so that a participant outside Brazil does not inherit
            // the previous participant's CNPJ, CPF, IE or SUFRAMA.
            _cnpj.Value = _cpf.Value = _ie.Value = _suframa.Value = null;
            if (participante.IsCodigoPaisBrasil())
            {
                // Blank or whitespace IE, and the word "isento" in any letter case, both become
                // null. For example, "ISENTO" gives null, while "123" is kept.
                var isentoToNull = new Func<string, string>(x => string.IsNullOrWhiteSpace(x) ? null : (x.ToLower().Equals("isento")) ? null : x);
                _cnpj.Value = participante.Cnpj.GetNullIfIsEmpty();
                _cpf.Value = participante.Cpf.GetNullIfIsEmpty();
                _ie.Value = isentoToNull(participante.Ie);
                _suframa.Value = participante.Suframa.IsEmpty() ? null : participante.Suframa;
            }
            _codigoMunicipio.Value = participante.CodigoMunicipio.GetNullIfIsEmpty();
            _endereco.Value = participante.Endereco;
            _mumero.Value = participante.Numero;
            // A complement of 60 or more characters is cut to its first 60 and then trailing
            // spaces are removed. A 75-character value becomes at most 60 characters; a shorter
            // value is only right-trimmed.
            _complemento.Value = participante.Complemento.Length >= _tamanhoComplemento ? participante.Complemento.Substring(0, _tamanhoComplemento).TrimEnd() : participante.Complemento.TrimEnd();
            _bairro.Value = participante.Bairro;
        }
    }
}
