/*
 * Writes one "BPJDEC" line for each distinct CNPJ in a set of movements and passes that CNPJ's
 * movements on to its child records. The list overload is the entry point. It keeps only the
 * movements whose Entidade is zero or null and stores them, and then the parameterless Append
 * groups, sorts and writes them.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout.Registos
{
    public class RegistroJuridico : RegistroDirf, IRegistroMovimentoDirf
    {
        private List<MovimentoDirf> _listReceitas;

        private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;

        private readonly Alpha _registro = new Alpha("BPJDEC", 6, false, false);

        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("cnpj", 14, true);

        private readonly Alpha _nome = new Alpha("nome", 150, false, false);

        public RegistroJuridico(List<IRegistroMovimentoDirf> registroMovimentoDirfs)
        {
            _registroMovimentoDirfs = registroMovimentoDirfs;
            AddFields();
            _registro.Value = "BPJDEC";
        }

        private void AddFields()
        {
            AddField(_registro);
            AddField(_cnpj);
            AddField(_nome);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Movements with an empty CNPJ are skipped. The groups come out sorted by CNPJ, and
            // the children are appended right after their group's line.
            foreach (var receitas in (from c in _listReceitas where !c.CNPJ.IsEmpty() select c).GroupBy(c => c.CNPJ).OrderBy(c => c.Key).ToList())
            {
                _cnpj.Value = receitas.Key.NoSimbols().NoSpaces();
                // When one CNPJ has several names, the greatest by string comparison wins, e.g.
                // "ACME" and "ACME LTDA" give "ACME LTDA".
                _nome.Value = (from c in receitas select c.CardName).Max().NoAccents().NoSimbols();

                var receita = receitas.ToList();

                AppendLine(stringBuilder);

                foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
                {
                    registroMovimentoDirf.Append(stringBuilder, receita);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, List<MovimentoDirf> receitas)
        {
            _listReceitas = receitas.Where(x => x.Entidade.IsZeroOrNull()).ToList();
            Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] parametro)
        {

        }
    }
}
