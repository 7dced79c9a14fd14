/*
 * Writes one "73" line with an empty pump serial number and zero in each of its eight numeric
 * fields, from the nozzle number through the readings, volumes and seal number to the last two
 * totals. The line is written in every period because no periodicity is checked.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo73_Informacoes_Mensais_Encerrantes_Bombas_Combustivel : RegistroDacWithDefaults
{
    private readonly AlphaDac _numeroSerieBomba = new("NUMERO_DE_SERIE_DA_BOMBA", 20, false, false, null);
    private readonly NumericoDac _numeroBicoBomba = new("NUMERO_BICO_BOMBA", 2);
    private readonly NumericoDac _leituraInicialBico = new("LEITURA_INICIAL_BICO", 10);
    private readonly NumericoDac _leituraFinalBico = new("LEITURA_FINAL_BICO", 10);
    private readonly NumericoDac _volumeSemIntervencao = new("VOLUME_SEM_INTERVENCAO", 10);
    private readonly NumericoDac _volumeComIntervencao = new("VOLUME_COM_INTERVENCAO", 10);
    private readonly NumericoDac _numeroNovoLacre = new("NUMERO_NOVO_LACRE", 10);
    private readonly NumericoDac _totalAfericoes = new("TOTAL_DE_AFERICOES", 10);
    private readonly NumericoDac _totalPerdaGanhoCombustivel = new("TOTAL_PERDA_GANHO_COMBUSTIVEL", 10);

    public Tipo73_Informacoes_Mensais_Encerrantes_Bombas_Combustivel() : base("73")
    {
        AddFields();
    }

    /// <summary>
    /// Nine fields are registered here and Append assigns each one, so a field added here gets no
    /// value from Append until an assignment is added there as well.
    /// </summary>
    private void AddFields()
    {
        AddField(_numeroSerieBomba);
        AddField(_numeroBicoBomba);
        AddField(_leituraInicialBico);
        AddField(_leituraFinalBico);
        AddField(_volumeSemIntervencao);
        AddField(_volumeComIntervencao);
        AddField(_numeroNovoLacre);
        AddField(_totalAfericoes);
        AddField(_totalPerdaGanhoCombustivel);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // Discarded read of the resumo property, done before any field value is set.
        _ = ParametroDac.ResumoApuracaoIcms;

        _numeroSerieBomba.Value = "";
        _numeroBicoBomba.Value = 0;
        _leituraInicialBico.Value = 0;
        _leituraFinalBico.Value = 0;
        _volumeSemIntervencao.Value = 0;
        _volumeComIntervencao.Value = 0;
        _numeroNovoLacre.Value = 0;
        _totalAfericoes.Value = 0;
        _totalPerdaGanhoCombustivel.Value = 0;
        AppendLine(stringBuilder);
    }
}
