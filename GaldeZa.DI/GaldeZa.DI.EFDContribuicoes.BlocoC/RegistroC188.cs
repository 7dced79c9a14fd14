/*
 * Writes one C188 line per distinct process referenced by the documents of the parent's movements.
 * Append turns the parent key into movements. ObterProcessosReferenciados maps each distinct
 * document to its first matching process in the store. The results are grouped by process number
 * and type, and each group fills the two field objects and calls AppendLine.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
  public class RegistroC188 : Registro
  {
    private readonly IContribStore _storeContrib;

    private readonly Alpha _numeroProcesso = new("NUM_PROC", 20, false, true);
    private readonly Alpha _indicadorOrigemProcesso = new("IND_PROC", 1, false, true);

    public RegistroC188(IContribStore storeContrib) : base("C188")
    {
      _storeContrib = storeContrib;
      AddFields();
    }

    private void AddFields()
    {
      AddField(_numeroProcesso);
      AddField(_indicadorOrigemProcesso);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      // With no processes in the store no lookup can match, so the record is skipped before the
      // parent key is even converted.
      if (!_storeContrib.ProcessoReferenciados.Any())
      {
        return;
      }

      var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().ToList();
      
      var processosReferenciados = ObterProcessosReferenciados(movimentos);

      // Two documents citing the same process number and type fall into one group, so that process
      // is written only once.
      var grupos = processosReferenciados.GroupBy(c => new { c.NumeroProcesso, c.TipoProcessoId });

      foreach (var processoReferenciado in grupos)
      {
        _numeroProcesso.Value = processoReferenciado.Key.NumeroProcesso;
        _indicadorOrigemProcesso.Value = processoReferenciado.Key.TipoProcessoId;

        AppendLine(stringBuilder);
      }
    }

    private List<ProcessosReferenciado.ProcessoReferenciado> ObterProcessosReferenciados(List<MovimentoContrib> movimentos)
    {
      var processosReferenciados = new List<ProcessosReferenciado.ProcessoReferenciado>();

      // Grouping by entity, object type and document entry means each document is looked up once,
      // however many movement lines it has; documents with no matching process add nothing.
      foreach (var movimento in movimentos.GroupBy(c => new { c.Entidade, c.ObjType, c.DocEntry }))
      {
        var processo = _storeContrib.ProcessoReferenciados.FirstOrDefault(c => c.EntidadeId == movimento.Key.Entidade && c.ObjType == movimento.Key.ObjType && c.NumeroDocumento == movimento.Key.DocEntry);

        if (processo != null)
        {
          processosReferenciados.Add(processo);
        }

      }

      return processosReferenciados;
    }
  }
}
