/*
 * Writes the DECPJ record, one line that identifies the declaring company. The data comes from the
 * current period in the DMED store. Each field is registered once in the constructor, in the order
 * the columns are written. Append then refreshes every value from the period and writes a single
 * line through the base class.
 */
using System.Collections.Generic;

using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    public class RegistroInfPessoaJuridica : RegistroDmed, IRegistroMovimentoDmed
    {
        private readonly IDmedStore _DmedStore;
        /// <summary>
        /// The record tag is fixed. The constructor sets it after registration, and Append never
        /// overwrites it.
        /// </summary>
        private readonly Alpha _info = new Alpha("Info", 5, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly Alpha _nome = new Alpha("NOME", 150, false, true);
        private readonly Numerico _natureza = new Numerico("Natureza", 1, true, false, 0);
        private readonly Alpha _registroAns = new Alpha("RegistroANS", 6, false, false);
        private readonly Alpha _registroCnes = new Alpha("RegistroCNES", 7, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("Cpf", 11, true);
        private readonly Alpha _SituacaoEspecial = new Alpha("SituacaoEspecial", 1, false, false);
        private readonly Alpha _DataEnvento = new Alpha("DataEnvento", 255, false, false);
        private readonly Alpha _IndicadorDeclarantePossuiRegistroANS = new Alpha("IndicadorDeclarantePossuiRegistroANS", 255, false, false);

        public RegistroInfPessoaJuridica(IDmedStore DmedStore)
        {
            _DmedStore = DmedStore;
            // The fields must be registered before any Append, because AppendLine writes only the
            // registered fields and in the order they were added.
            AddFields();
            _info.Value = "DECPJ";
        }
        private void AddFields()
        {
            AddField(_info);
            AddField(_cnpj);
            AddField(_nome);
            AddField(_natureza);
            AddField(_registroAns);
            AddField(_registroCnes);
            AddField(_cpf);
            AddField(_SituacaoEspecial);
            AddField(_DataEnvento);
            AddField(_IndicadorDeclarantePossuiRegistroANS);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var periodo = _DmedStore.DmedPeriodo;

            // A null DataEvento stays null. The default date 0001-01-01 becomes an empty string,
            // so no placeholder date is written.
            var dataEnvento = periodo.DataEvento?.ToString("yyyyMMdd") == "00010101" ? string.Empty : periodo.DataEvento?.ToString("yyyyMMdd");

            // The company name is upper-cased and stripped of symbols and accents before it is
            // written.
            _cnpj.Value = periodo.Cnpj.NoSimbols();
            _nome.Value = periodo.NomeEmpresa.ToUpper().NoSimbols().NoAccents();
            _natureza.Value = periodo.NaturezaId;
            _registroAns.Value = periodo.RegistroAns;
            _registroCnes.Value = periodo.RegistroCnes;
            _cpf.Value = periodo.CpfResponsavelCnpj.SomenteNumeros();
            // When SituacaoEspecial is true, this column is written as N and the event date below
            // is left empty. When it is false, the column is S and the date is taken from the
            // period.
            _SituacaoEspecial.Value = periodo.SituacaoEspecial ? "N" : "S";
            _DataEnvento.Value = periodo.SituacaoEspecial ? string.Empty : dataEnvento;
            // For NaturezaId 1 the ANS indicator is always empty. For any other natureza the value
            // comes from the period.
            _IndicadorDeclarantePossuiRegistroANS.Value = periodo.NaturezaId == 1 ? string.Empty : periodo.IndicadorRegistroANS;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// The movement list is ignored. This overload only satisfies IRegistroMovimentoDmed and
        /// writes the same single line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDmed> receitas)
        {
            Append(stringBuilder);
        }
    }
}
