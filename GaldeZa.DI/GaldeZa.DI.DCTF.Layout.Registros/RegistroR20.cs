/*
 * Writes the DCTF R20 debt lines, one per group of quarterly movements taken from the store, each
 * followed by the lines of its child movement records. The constructor fixes the record type,
 * registers the fixed-width fields and hands the child records to the base class. Append groups
 * the movements by year, quarter, record type and revenue code, skips groups whose principal
 * totals under 2000, fills the shared field instances from the store and the group, and writes the
 * line. The child records then receive that group's movements, so their lines follow their parent
 * R20 line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRJ.Campos;
using GaldeZa.DI.Modelo22TextFile.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;


namespace GaldeZa.DI.DCTF.Layout.Registros
{
  /// <summary>
  /// Implements the movement interface so it can sit in a list of child records, but its output
  /// always comes from the store.
  /// </summary>
  public class RegistroR20 : RegistroDctf, IRegistroMovimentoDctf
  {
    private const string periodicidadeDecendial = "Decendial";
    private const string periodicidadeDecendialValor = "X";
    private readonly IDctfStore _dctfStore;
    private readonly List<IRegistroMovimentoDctf> _registroMovimentoDctfs;
    private readonly List<IRegistroMovimentoDctfTrim> _registroMovimentoDctfsTrim;

    private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("Tipo", 3, false, false);
    private readonly NumericoCodigoIdentificacaoModel22 _cnpj = new NumericoCodigoIdentificacaoModel22("CNPJ", 14, true);
    private readonly NumericoAnoMes _anoMesCompetencia = new NumericoAnoMes("Ano e Mes Competência da Declaração", true);
    private readonly NumericoGiaSp _situacao = new NumericoGiaSp("Situação", 1, true, true);
    private readonly NumericoDataDctf2 _dataEvento = new NumericoDataDctf2("Data de Ocorrência do Evento", true);
    private readonly NumericoCodigoIdentificacaoModel22 _grupo = new NumericoCodigoIdentificacaoModel22("Grupo", 2, true);
    private readonly AlphaGiaSp _codReceita = new AlphaGiaSp("Codigo Receita", 6, false, false);
    private readonly AlphaGiaSp _periodicidade = new AlphaGiaSp("Periodicidade", 1, false, false);
    private readonly NumericoGiaSp _periodoApurcaoAno = new NumericoGiaSp("Ano Período de Apuração", 4, true, true);
    private readonly NumericoGiaSp _periodoApurcaoTri = new NumericoGiaSp("Trimestre Período de Apuração", 2, true, true);
    private readonly NumericoGiaSp _reservado1 = new NumericoGiaSp("Reservado", 2, true, true);
    private readonly NumericoGiaSp _reservado2 = new NumericoGiaSp("Reservado", 6, true, true);
    private readonly NumericoGiaSp _reservado3 = new NumericoGiaSp("Reservado", 14, true, true);
    private readonly NumericoGiaSp _reservado4 = new NumericoGiaSp("Reservado", 1, true, true);
    private readonly NumericoGiaSp _valorDebito = new NumericoGiaSp("Valor do Débito", 14, true, true, 2);
    private readonly NumericoGiaSp _reservado5 = new NumericoGiaSp("Reservado", 1, true, true);
    private readonly NumericoGiaSp _reservado6 = new NumericoGiaSp("Reservado", 1, true, true);
    private readonly NumericoGiaSp _quotas = new NumericoGiaSp("Quantidade de Quotas", 1, true, true);
    private readonly NumericoGiaSp _debitoSCP = new NumericoGiaSp("Débito de SCP/INC", 1, true, true);
    private readonly NumericoGiaSp _reservado7 = new NumericoGiaSp("Reservado", 10, true, true);

    /// <summary>
    /// Sets the type code before the fields are registered, so the registered type field already
    /// holds "R20".
    /// </summary>
    public RegistroR20(IDctfStore dctfStore, List<IRegistroMovimentoDctfTrim> registroMovimentoDctfs)
    {
      _dctfStore = dctfStore;
      _registroMovimentoDctfsTrim = registroMovimentoDctfs;
      _tipoRegistro.Value = "R20";
      AddFields();

      AddRecords(registroMovimentoDctfs.ToList<IRegistroDctf>());
    }

    /// <summary>
    /// Registers the fields in declaration order. Reordering these calls changes the order in which
    /// the base class receives them.
    /// </summary>
    private void AddFields()
    {
      AddField(_tipoRegistro);
      AddField(_cnpj);
      AddField(_anoMesCompetencia);
      AddField(_situacao);
      AddField(_dataEvento);
      AddField(_grupo);
      AddField(_codReceita);
      AddField(_periodicidade);
      AddField(_periodoApurcaoAno);
      AddField(_periodoApurcaoTri);
      AddField(_reservado1);
      AddField(_reservado2);
      AddField(_reservado3);
      AddField(_reservado4);
      AddField(_valorDebito);
      AddField(_reservado5);
      AddField(_reservado6);
      AddField(_quotas);
      AddField(_debitoSCP);
      AddField(_reservado7);

    }

    /// <summary>
    /// The field instances are shared across loop iterations. Each pass overwrites every field it
    /// sets before writing its line.
    /// </summary>
    public override void Append(IStringBuilder stringBuilder)
    {
      //Agrupamento por ano e trimestre de apuração, tipo registro e código de receita
      var xx = _dctfStore.MovimentoRegistroDctfsTrim
        .GroupBy(c => new { c.AnoApuracao, c.TrimApuracao, c.TipoRegistro, c.CodigoReceita })
        .OrderBy(c => c.Key.TipoRegistro)
        .ToList();

      // Groups whose principal totals below this amount are not written. For example, a group
      // totalling 1999.99 is skipped, while one totalling 2000 is written.
      var armazenadorQuantidadeMincErrado = 2000;
      foreach (var item in xx)
      {
        //Que tenha um mínimo de 2000
        if (item.Sum(d => d.VlPrincipal) < armazenadorQuantidadeMincErrado) continue;
        _cnpj.Value = _dctfStore.Estabelecimento.Cnpj.NoSimbols();
        _anoMesCompetencia.Value = _dctfStore.DataInicio;
        _situacao.Value = _dctfStore.DeclaracaoDebitoCreditoSetting.SituacaoId;
        // The event date is cleared for a normal declaration. Any other situation uses the
        // declaration start date.
        if (_dctfStore.SituacaoDctfEnum == SituacaoDctfEnum.Normal)
        {
          _dataEvento.Value = null;
        }
        else
        {
          _dataEvento.Value = _dctfStore.DataInicio;
        }
        _grupo.Value = item.Key.TipoRegistro;
        _codReceita.Value = item.Key.CodigoReceita.NoSimbols();
        // The periodicity comes from the revenue code and is reduced to one character. For
        // example, "Mensal" gives "M" and "Trimestral" gives "T", while "Decendial" is mapped to
        // "X".
        var periodicidade = DctfHelper.GetPeriodicidade(item.Key.CodigoReceita);
        if (periodicidade == periodicidadeDecendial)
        {
          _periodicidade.Value = periodicidadeDecendialValor.Substring(0, 1);
        }
        else
        {
          _periodicidade.Value = periodicidade.Substring(0, 1);
        }
        // These four periodicities take the year from the grouping key. Any other periodicity uses
        // the first movement's apuration period moved back one year.
        if(periodicidade == "Trimestral"
          || periodicidade == "Mensal"
          || periodicidade == "Diária"
          || periodicidade == periodicidadeDecendial
          )
        {
          _periodoApurcaoAno.Value = item.Key.AnoApuracao;
        }
        else
        {
          _periodoApurcaoAno.Value = item.First().PeriodoApuracao.AddYears(-1);
        }
        _periodoApurcaoTri.Value = item.Key.TrimApuracao;
        // Recomputed from the same group as the 2000 threshold check, so a written line always has
        // a debt of at least 2000.
        _valorDebito.Value = item.Sum(c => c.VlPrincipal);
        
        // The quota count depends on the group total. For example, a total of 2500 gives 2 quotas,
        // and a total of 3000 or more gives 3.
        if ( item.Sum(c => c.VlPrincipal) < 3000 )
        {
          _quotas.Value = 2;
        }
        else
        {
          _quotas.Value = 3;
        }
        // Taken from the first movement only, so the other movements in the group do not affect
        // this flag.
        _debitoSCP.Value = item.First().DebitoSCPINC;
        

        AppendLine(stringBuilder);
        // Each child record gets this group's movements as a list and writes its lines right after
        // the parent line.
        foreach (var registroMovimentoDctfTrim in _registroMovimentoDctfsTrim)
        {
          registroMovimentoDctfTrim.Append(stringBuilder, item.ToList());
        }

      }
    }
    /// <summary>
    /// Forwards to the single-argument Append, so the passed list has no effect on the output.
    /// </summary>
    public void Append(IStringBuilder stringBuilder, List<MovDctfRegistro> receitas)
    {
      Append(stringBuilder);
    }
  }

}
