/*
 * Writes at most one C110 line for a list of movements. The list-taking Append stores the list,
 * then calls the override, which copies the code and trimmed text of the first movement with a
 * complementary observation into the two fields, or writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC110 : Registro, IRegistroMovimentoFilho, IRegistro
    {    
        public RegistroC110() : base("C110")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
        }
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The override reads this field, so the list must be stored before it runs.
            _movimentos = movimentos;
            Append(stringBuilder);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only the first qualifying movement is written, and chaveRegistroSuperior is not
            // used.
            var movimentoAgrupado = _movimentos.SomenteComObservacoesComplementar().FirstOrDefault();
            if (movimentoAgrupado is null)
                return;

            _codigo.Value = movimentoAgrupado.CodObservacaoComplementar;
            _descricao.Value = movimentoAgrupado.ObservacaoComplementar.TrimStart().TrimEnd();
            AppendLine(stringBuilder);
        }

        private readonly Alpha _codigo = new Alpha("COD_INF", 6, isMandatory: true);
        private readonly Alpha _descricao = new Alpha("TXT_COMPL", 255);
        private IEnumerable<Movimento> _movimentos;
    }   
}
