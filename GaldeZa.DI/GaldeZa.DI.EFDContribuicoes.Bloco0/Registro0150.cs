/*
 * Writes the 0150 participant lines for one establishment, taking participants from three lists of
 * the store and passing each through one shared set of field objects. Append resolves the
 * establishment from its arguments, then calls the movement, F100 and 1011 writers in that order,
 * so movement participants come first. Each writer filters its list, copies one participant's
 * values into the fields and calls AppendLine once per participant. The lists are written
 * independently, so a participant found in more than one list gets one line per list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0150 : Registro
    {
        /// <summary>
        /// Source of the three participant lists; read on every Append and not changed here.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// These field instances are reused for every line, so whatever a loop leaves in Value is
        /// what the next AppendLine writes unless it is overwritten.
        /// </summary>
        private readonly Alpha _codigo = new Alpha("COD_PART", 60, false, true, null);
        private readonly Alpha _nome = new Alpha("NOME", 100, false, true, null);
        private readonly Numerico _codigoPais = new Numerico("COD_PAIS", 5, false, false, 0);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, false);
        private readonly NumericoCodigoIdentificacao _cpf = new NumericoCodigoIdentificacao("CPF", 11, false);
        private readonly AlphaCodigoIndentificacao _ie = new AlphaCodigoIndentificacao("IE", false);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, false);
        private readonly Alpha _suframa = new Alpha("SUFRAMA", 9, false, false, null);
        private readonly Alpha _endereco = new Alpha("END", 60, false, false, null);
        private readonly Alpha _mumero = new Alpha("NUM", 255, false, false, null);
        private readonly Alpha _complemento = new Alpha("COMPL", 60, false, false, null);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 60, false, false, null);

        public Registro0150(IContribStore storeContrib) : base("0150")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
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
            // Only the first argument is cast. An empty array or a null first argument makes
            // FirstOrDefault yield null and triggers this exception, while a first argument of
            // another type makes Cast throw InvalidCastException.
            Estabelecimento estabelecimento = chaveRegistroSuperior.Cast<Estabelecimento>().FirstOrDefault() ??
                                              throw new Exception("Estabelecimento esperado e não foi passado");

            // Movement participants are matched on this derived key, whereas the F100 and 1011
            // lists are matched on the raw establishment code.
            string computadorComEstabelecimento = estabelecimento.Codigo.PrefixoComUsuarioEMaquina();


            DefinirParticipantesNoMovimento(stringBuilder, computadorComEstabelecimento);
            DefinirParticipantesPresentesApenasNoF100(stringBuilder, estabelecimento);
            DefinirParticipantesPresentesApenasNo1011(stringBuilder, estabelecimento);
        }

        private void DefinirParticipantesNoMovimento(IStringBuilder stringBuilder, string computadorComEstabelecimento)
        {
            // Only participants whose Computador equals the derived key belong to this
            // establishment's movement.
            List<Participante> participantes = _storeContrib.Participantes
                    .Where(c => c.Computador == computadorComEstabelecimento)
                    .ToList();
            foreach (Participante item in participantes)
            {
                _codigo.Value = item.Codigo;
                _nome.Value = item.Nome.NoAccents();
                _codigoPais.Value = item.CodigoPais;
                // Clears the Brazil-only fields first, so a foreign participant does not inherit
                // the CNPJ, CPF, IE or SUFRAMA of the previous Brazilian participant in the same
                // loop.
                _suframa.Value = _ie.Value = _cpf.Value = _cnpj.Value = null;

                // Identification fields are filled only when the country is Brazil. For any other
                // country they stay null, while the address fields below are still written.
                if (item.IsCodigoPaisBrasil())
                {
                    _cnpj.Value = item.Cnpj.GetNullIfIsEmpty();
                    _cpf.Value = item.Cpf.GetNullIfIsEmpty();
                    // IE goes through GetNullAndRemoveIsento, so a blank value or the word isento
                    // becomes null; SUFRAMA is copied as it is.
                    _ie.Value = GetNullAndRemoveIsento(item.Ie);
                    _suframa.Value = item.Suframa;
                }

                _codigoMunicipio.Value = item.CodigoMunicipio;
                _endereco.Value = item.Endereco.NoAccents();
                _mumero.Value = item.Numero;
                _complemento.Value = item.Complemento.NoAccents();
                _bairro.Value = item.Bairro.NoAccents();
                // Writes the current values of the registered fields, so every field must be set
                // or reset above before this call.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Same mapping as the movement writer, but over ParticipantesF100, matched by
        /// EstabelecimentoId instead of the derived key.
        /// </summary>
        private void DefinirParticipantesPresentesApenasNoF100(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            List<Participante> participantes = _storeContrib.ParticipantesF100
                    .Where(c => c.EstabelecimentoId == estabelecimento.Codigo)
                    .ToList();
            foreach (Participante item in participantes)
            {
                _codigo.Value = item.Codigo;
                _nome.Value = item.Nome.NoAccents();
                _codigoPais.Value = item.CodigoPais;
                _suframa.Value = _ie.Value = _cpf.Value = _cnpj.Value = null;

                if (item.IsCodigoPaisBrasil())
                {
                    _cnpj.Value = item.Cnpj.GetNullIfIsEmpty();
                    _cpf.Value = item.Cpf.GetNullIfIsEmpty();
                    _ie.Value = GetNullAndRemoveIsento(item.Ie);
                    _suframa.Value = item.Suframa;
                }

                _codigoMunicipio.Value = item.CodigoMunicipio;
                _endereco.Value = item.Endereco.NoAccents();
                _mumero.Value = item.Numero;
                _complemento.Value = item.Complemento.NoAccents();
                _bairro.Value = item.Bairro.NoAccents();
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Same mapping again over Participantes1011, also matched by EstabelecimentoId; these
        /// lines follow the F100 ones.
        /// </summary>
        private void DefinirParticipantesPresentesApenasNo1011(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            List<Participante> participantes = _storeContrib.Participantes1011
                    .Where(c => c.EstabelecimentoId == estabelecimento.Codigo)
                    .ToList();
            foreach (Participante item in participantes)
            {
                _codigo.Value = item.Codigo;
                _nome.Value = item.Nome.NoAccents();
                _codigoPais.Value = item.CodigoPais;
                _suframa.Value = _ie.Value = _cpf.Value = _cnpj.Value = null;

                if (item.IsCodigoPaisBrasil())
                {
                    _cnpj.Value = item.Cnpj.GetNullIfIsEmpty();
                    _cpf.Value = item.Cpf.GetNullIfIsEmpty();
                    _ie.Value = GetNullAndRemoveIsento(item.Ie);
                    _suframa.Value = item.Suframa;
                }

                _codigoMunicipio.Value = item.CodigoMunicipio;
                _endereco.Value = item.Endereco.NoAccents();
                _mumero.Value = item.Numero;
                _complemento.Value = item.Complemento.NoAccents();
                _bairro.Value = item.Bairro.NoAccents();
                AppendLine(stringBuilder);
            }
        }
     
        /// <summary>
        /// Maps a null, empty or whitespace-only IE to null and drops the word isento in any letter
        /// case, so 'ISENTO' gives null and '123456' is returned unchanged. Only an exact match
        /// after lowercasing counts, so ' isento' with a leading space is returned as it is.
        /// </summary>
        static string GetNullAndRemoveIsento(string x)
        {
            if (string.IsNullOrWhiteSpace(x))
            {
                return null;
            }

            return x.ToLower().Equals("isento") ? null : x;
        }
    }
}
