/*
 * Writes the single "A" header line of a DDS file from the DdsRegistroA data in a shared
 * IDdsStore. The constructor registers nine fields and sets the store's total record count to 1,
 * which counts this line. Append then fills the fields from the store, writes one line and appends
 * each child record after it. The C, E and O records add to the same counters while they write.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DDS.Layout;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DDS.Registros
{
  public class RegistroA : RegistroDds
  {
    /// <summary>
    /// Shared store that supplies this record's data and holds the record counters that the other
    /// records also update.
    /// </summary>
    private readonly IDdsStore _ddsStore;

    private readonly AlphaDac _inscricaoMunicipal = new("Inscricao Municipal", 7);
    private readonly AlphaDac _Competencia = new("Competencia", 6);
    private readonly AlphaDac _tipoDDS = new("TípoDDS", 1);
    private readonly NumericoData _dataGeracao = new("Data Geração", true);
    private readonly NumericoHora _horaGeracao = new("Hora Geração");
    private readonly NumericoDac _ultimaVersao = new("Ultima Versão", 4, true, true);
    private readonly AlphaDac _codigodaPrefeitura = new("Codigo Prefeitura", 4);
    private readonly AlphaDac _especieDDS = new("Especie DDS", 2);
    private readonly AlphaDac _indicacaoMovimento = new("indição Movimento", 1);

    public RegistroA(IDdsStore ddsStore) : base("A")
    {
      AddFieldS();
      _ddsStore = ddsStore;
      // This is an assignment, not an increment, so it discards anything already counted.
      // Constructing a RegistroA after the C, E or O records have written would reset the total.
      _ddsStore.QuantidadeRegistros = 1;
    }

    void AddFieldS()
    {
      AddField(_inscricaoMunicipal); 
      AddField(_Competencia); 
      AddField(_tipoDDS); 
      AddField(_dataGeracao); 
      AddField(_horaGeracao); 
      AddField(_ultimaVersao); 
      AddField(_codigodaPrefeitura); 
      AddField(_especieDDS); 
      AddField(_indicacaoMovimento);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      var ddsRegistroA = _ddsStore.DdsRegistroA;

      _inscricaoMunicipal.Value = ddsRegistroA.InscricaoMunicipal.NoSimbols();
      // The competence date is formatted as year then month, which gives six characters and fills
      // the six-wide field.
      _Competencia.Value = ddsRegistroA.Competencia.ToString("yyyyMM");
      // Only a TipoDDS of exactly 1 yields Normal; 0, 2 or any other value yields Retificadora.
      _tipoDDS.Value = ddsRegistroA.TipoDDS == 1 ? DdsTipoEnum.Normal.ParseEnumToString() : DdsTipoEnum.Retificadora.ParseEnumToString();
      _dataGeracao.Value = ddsRegistroA.DataGeracao;
      // The same DataGeracao value feeds both the date field and the time field.
      _horaGeracao.Value = ddsRegistroA.DataGeracao;
      _ultimaVersao.Value = ddsRegistroA.CodigoVersao;
      _codigodaPrefeitura.Value = ddsRegistroA.CodigoPrefeitura;
      _especieDDS.Value = ddsRegistroA.EspecieDDS;
      // Only an IndicacaoMovimento of 2 yields Com; any other value, such as 0 or 1, yields Sem.
      _indicacaoMovimento.Value = ddsRegistroA.IndicacaoMovimento == 2 ? DDSIndicacaoMovimentoEnum.Com.ParseEnumToString() : DDSIndicacaoMovimentoEnum.Sem.ParseEnumToString();

      // All fields are assigned before the line is written, and child records are appended after
      // this line.
      AppendLine(stringBuilder);
      foreach (var registro in Registros)
      {
        registro.Append(stringBuilder);
      }
    }
  }
}
