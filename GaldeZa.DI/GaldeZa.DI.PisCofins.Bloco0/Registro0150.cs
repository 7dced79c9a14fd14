/*
 * Writes one 0150 line per participant that belongs to the current establishment, using data held
 * in the contribution store. The caller must use the two-argument Append, which stores the
 * establishment and then runs the override. The override filters the participants and, for each
 * one, loads every field through SetParticipante before AppendLine emits the line. The field
 * objects are shared across iterations, so each line shows only the values set for the current
 * participant.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Services.Interfaces.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    internal class Registro0150 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Set only by Append(stringBuilder, estabelecimento). The override's filter reads its
        /// Codigo when the query is enumerated, so calling the override first throws on a null
        /// reference.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly Alpha _codigo
            = new Alpha("COD_PART", 60, false, true);
        private readonly Alpha _nome
            = new Alpha("NOME", 100, false, true);
        private readonly Numerico _codigoPais
            = new Numerico("COD_PAIS", 5, false, false, 0);
        private readonly NumericoCodigoIdentificacao _cnpj
            = new NumericoCodigoIdentificacao("CNPJ", 14, false);
        private readonly NumericoCodigoIdentificacao _cpf
            = new NumericoCodigoIdentificacao("CPF", 11, false);
        private readonly AlphaCodigoIndentificacao _ie
            = new AlphaCodigoIndentificacao("IE", false);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio
            = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly Alpha _suframa
            = new Alpha("SUFRAMA", 9, false);
        private readonly Alpha _endereco
            = new Alpha("END", 60, false);
        private readonly Alpha _mumero
            = new Alpha("NUM", 255, false);
        private readonly Alpha _complemento
            = new Alpha("COMPL", 60, false);
        private readonly Alpha _bairro
            = new Alpha("BAIRRO", 60, false);

        public Registro0150(IContribStore storeContrib)
            : base("0150")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            // Fields are registered in the COD_PART to BAIRRO sequence, and this is the order the
            // base class receives them in.
            AddField(_codigo);
            AddField(_nome);
            AddField(_codigoPais);
            AddField(_cnpj);
            AddField(_cpf);
            AddField(_ie);
            AddField(_codigoMunicipio);
            AddField(_suframa);
            AddField(_endereco);
            AddField(_mumero);
            AddField(_complemento);
            AddField(_bairro);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The Where is lazy, so the establishment code is read during the foreach, not here.
            var participantes = _storeContrib.Participantes
                .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo);
            foreach (var participante in participantes)
            {
                SetParticipante(participante);
                AppendLine(stringBuilder);
            }
        }

        private void SetParticipante(Participante participante)
        {
            _codigo.Value = participante.Codigo;
            _nome.Value = participante.Nome.NoAccents();
            _codigoPais.Value = participante.CodigoPais;
            // The four identification fields are cleared together so a foreign participant cannot
            // inherit the CNPJ, CPF, IE or SUFRAMA of the participant written before it.
            _cnpj.Value = _cpf.Value = _ie.Value = _suframa.Value = null;

            if (participante.IsCodigoPaisBrasil())
            {
                // Turns blank input or any casing of "isento" into null. For example, "ISENTO"
                // becomes "isento" after ToLower and yields null, while "123456" is passed through
                // unchanged.
                static string ValidaIe(string x) =>
                    string.IsNullOrWhiteSpace(x) ? null :
                    x.ToLower().Equals("isento") ? null : x;

                // Empty CNPJ or CPF values become null through GetNullIfIsEmpty, so a participant
                // normally fills only one of the two.
                _cnpj.Value = participante.Cnpj.GetNullIfIsEmpty();
                _cpf.Value = participante.Cpf.GetNullIfIsEmpty();
                _ie.Value = ValidaIe(participante.Ie);
                _suframa.Value = participante.Suframa;
            }

            // The municipality code and address fields are set for every participant, whatever its
            // country. Text fields have their accents removed first.
            _codigoMunicipio.Value = participante.CodigoMunicipio;
            _endereco.Value = participante.Endereco.NoAccents();
            _mumero.Value = participante.Numero;
            _complemento.Value = participante.Complemento.NoAccents();
            _bairro.Value = participante.Bairro.NoAccents();
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
