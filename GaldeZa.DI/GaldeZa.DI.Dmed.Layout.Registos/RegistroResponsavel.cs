/*
 * Writes the RESPO record, which carries the responsible person's CPF, name, phone contacts and
 * email. The values are read from the store's current period on each Append. Fields are registered
 * once in the constructor in output order, and their values are overwritten before each line is
 * written.
 */
using System.Collections.Generic;

using GaldeZa.DI.Dmed.Repositorio;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    public class RegistroResponsavel : RegistroDmed, IRegistroMovimentoDmed
    {
        private readonly IDmedStore _DmedStore;

        private readonly Alpha _respo = new Alpha("Respo", 5, false, false);
        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("CPF", 11, true);
        private readonly Alpha _nome = new Alpha("NOME", 60, false, true);
        private readonly Alpha _ddd = new Alpha("ddd", 2, false, false);
        private readonly Alpha _fone = new Alpha("FONE", 9, false, false);
        private readonly Alpha _ramal = new Alpha("ramal", 6, false, false);
        private readonly Alpha _fax = new Alpha("FAX", 9, false, false);
        private readonly Alpha _email = new Alpha("EMAIL", 50, false, false);

        public RegistroResponsavel(IDmedStore DmedStore)
        {
            _DmedStore = DmedStore;
            AddFields();
            // The tag is set once here. Append fills every other field, so repeated calls always
            // write RESPO.
            _respo.Value = "RESPO";
        }

        private void AddFields()
        {
            AddField(_respo);
            AddField(_cpf);
            AddField(_nome);
            AddField(_ddd);
            AddField(_fone);
            AddField(_ramal);
            AddField(_fax);
            AddField(_email);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var periodo = _DmedStore.DmedPeriodo;

            // The CPF, DDD and phone number are stripped of symbols and spaces, so only the
            // characters left by those helpers reach the fixed-width columns.
            _cpf.Value = periodo.Cpf.NoSimbols().NoSpaces();
            _nome.Value = periodo.Nome.NoSimbols().ToUpper();
            _ddd.Value = periodo.Ddd.NoSimbols().NoSpaces();
            _fone.Value = periodo.Fone.NoSimbols().NoSpaces();
            // The extension and fax number go through NoSimbols only, without NoSpaces, so any
            // spaces in them are kept.
            _ramal.Value = periodo.Ramal.NoSimbols().NoSimbols();
            _fax.Value = periodo.Fax.NoSimbols().NoSimbols();
            // The email is only upper-cased. It is not passed through NoSimbols, so characters
            // such as @ and dots are kept.
            _email.Value = periodo.Email.ToUpper();

            AppendLine(stringBuilder);
        }
        /// <summary>
        /// The movement list is ignored. The same single line is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<MovimentoDmed> movimentos)
        {
            Append(stringBuilder);
        }
    }
}
