/*
 * Writes the single "RESPO" line for the responsible person, using contact data read from the
 * store's DirfPeriodo at each Append. The constructor registers the fields and fixes the first
 * value. Append then fills the CPF, name, phone numbers and e-mail and writes one line. The
 * movement-list overload ignores its list, so the line does not depend on where it is called in
 * the record tree.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroResponsavel : RegistroDirf, IRegistroMovimentoDirf
    {
        private readonly IDirfStore _dirfStore;

        private readonly Alpha _respo = new Alpha("Respo", 5, false, false);

        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("CPF", 11, true);
        
        private readonly Alpha _nome = new Alpha("NOME", 60, false, true);
        
        private readonly Alpha _ddd = new Alpha("ddd", 2, false, false);

        private readonly Alpha _fone = new Alpha("FONE", 9, false, false);
        
        private readonly Alpha _ramal = new Alpha("ramal", 6, false, false);
        
        private readonly Alpha _fax = new Alpha("FAX", 9, false, false);

        private readonly Alpha _email = new Alpha("EMAIL", 50, false, false);

        public RegistroResponsavel(IDirfStore dirfStore)
        {
            _dirfStore = dirfStore;
            AddFields();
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
            var dirfPeriodo = _dirfStore.DirfPeriodo;

            // CPF, DDD and phone have symbols and spaces removed before they fill fields of 11, 2
            // and 9 positions.
            _cpf.Value = dirfPeriodo.Cpf.NoSimbols().NoSpaces();
            // The name is uppercased after symbol removal. Unlike the company name in the
            // legal-entity record, it keeps its accents.
            _nome.Value = dirfPeriodo.Nome.NoSimbols().ToUpper();
            _ddd.Value = dirfPeriodo.Ddd.NoSimbols().NoSpaces();
            _fone.Value = dirfPeriodo.Fone.NoSimbols().NoSpaces();
            _ramal.Value = dirfPeriodo.Ramal.NoSimbols().NoSimbols();
            _fax.Value = dirfPeriodo.Fax.NoSimbols().NoSimbols();
            // Only the case of the e-mail is changed, and its symbols are kept.
            _email.Value = dirfPeriodo.Email.ToUpper();

            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> movimentos)
        {
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {

        }
    }
}
