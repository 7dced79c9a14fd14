using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoI
{
    //Valores
    public class RegistroI399 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false, true);//20 Número do Processo judicial atribuído ao Centro de Custo - Orientação para preenchimento: Validação: deve ser igual a um NUM_PROC deste arquivo, na hipótese de IND_PROC igual a "1". Deve ser igual a um NUM_PROC da ECF, caso contrário.
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, true);//1 Indicador da origem do processo (Decodificação de acordo com Tabela 7.1.5) - Orientação para preenchimento: Validação: deve ser igual a "1", "3", "5" ou "9". Tabela 7.1.5 - Indicador da origem do processo 1.Contenciosos – judicial 3.Contenciosos – judicial, de competência da Justiça Comum, Estadual 5.Contenciosos – judicial 9. Tributário – Processo Digital

        public RegistroI399(IContribStore contribStore) : base("I399")
        {
            _contribStore = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> movimentos)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<object> registros)
        {
            // An empty list writes nothing; a null list throws.
            if (!registros.Any()) return;

            // Grouping on entity, process number and process type writes one line per distinct
            // process, however many I300 movements share it. The cast throws if any element is not
            // PisCofinsI300.
            foreach (var movimento in registros.Cast<PisCofinsI300>().ToList().GroupBy(c => new { c.EntidadeId, c.NumeroProcesso, c.TipoProcessoId }))
            {
                // SingleOrDefault throws if two referenced processes match the same key.
                var processoReferenciado = _contribStore.ProcessoReferenciados
                   .SingleOrDefault(c => c.EntidadeId == movimento.Key.EntidadeId
                     && c.NumeroProcesso == movimento.Key.NumeroProcesso
                     && c.TipoProcessoId == movimento.Key.TipoProcessoId);

                // A group with no matching referenced process writes no line.
                if (processoReferenciado == null) continue;
                _indicadorOrigemProcesso.Value = processoReferenciado.TipoProcessoId;
                _numeroProcesso.Value = processoReferenciado.NumeroProcesso;
                AppendLine(stringBuilder);
            }
        }
    }
}
