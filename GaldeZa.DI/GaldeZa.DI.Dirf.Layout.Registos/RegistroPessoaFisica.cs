/*
 * Writes one "BPFDEC" line for each distinct CPF in a set of movements and passes that CPF's
 * movements to each child record after the line. The list overload keeps only the movements whose
 * Entidade is zero or null and stores them in _listReceitas. The parameterless Append then reads
 * that field, so the list overload has to run first.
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
    public class RegistroPessoaFisica : RegistroDirf, IRegistroMovimentoDirf
    {
        private List<MovimentoDirf> _listReceitas;

        private readonly List<IRegistroMovimentoDirf> _registroMovimentoDirfs;

        private readonly Alpha _registro = new Alpha("BPFDEC", 6, false, false);

        private readonly NumericoCodigoIdentificacaoGiaSp _cpf = new NumericoCodigoIdentificacaoGiaSp("cpf", 11, true);

        private readonly Alpha _nome = new Alpha("nome", 150, false, false);

        private readonly NumericoData _dataDoenca = new NumericoData("Data atribuída pelo laudo da moléstia grave", true);

        private readonly Alpha _indIdentDoAlimentado = new Alpha("Indicador de identificação do alimentando", 1, false, false);

        private readonly Alpha _indIdentPrevidenciaComplentar = new Alpha("Indicador de identificação da previdência complementar", 1, false, false);


        public RegistroPessoaFisica(List<IRegistroMovimentoDirf> registroMovimentoDirfs)
        {
            _registroMovimentoDirfs = registroMovimentoDirfs;
            AddFields();
            _registro.Value = "BPFDEC";
        }

        private void AddFields()
        {
            AddField(_registro);
            AddField(_cpf);
            AddField(_nome);
            AddField(_dataDoenca);
            AddField(_indIdentDoAlimentado);
            AddField(_indIdentPrevidenciaComplentar);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Movements with an empty CPF are left out. The rest are grouped by CPF and sorted by
            // it, so the lines come out in CPF order.
            foreach (var receitas in (from c in _listReceitas where !c.CPF.IsEmpty() select c).GroupBy(c => c.CPF).OrderBy(c => c.Key).ToList())
            {
                _cpf.Value = receitas.Key.NoSimbols().NoSpaces();
                // When one CPF has differing names, the greatest string is used, e.g. "ANA" and
                // "ANA SILVA" give "ANA SILVA". Accents and symbols are then removed.
                _nome.Value = (from c in receitas select c.CardName).Max().NoAccents().NoSimbols();
                // Both identification indicators are written in their false form for every CPF.
                _indIdentDoAlimentado.Value = false.TrueOrFalse();
                _indIdentPrevidenciaComplentar.Value = false.TrueOrFalse();
                var receita = receitas.ToList();

                AppendLine(stringBuilder);

                foreach (var registroMovimentoDirf in _registroMovimentoDirfs)
                {
                    // Each child receives only this CPF's movements.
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
