/*
 * Writes one "71" line for pump nozzles with an empty serial number and zero nozzle, fuel and tank
 * numbers. No periodicity check is made, so the line is written in every period, unlike records
 * 63, 67 and 68.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo71_Informacoes_Mensais_Bicos_Bombas_Combustivel : RegistroDacWithDefaults
{
    private readonly AlphaDac _numeroSerieBomba = new("NUMERO_DE_SERIE_DA_BOMBA", 20, false, false, null);
    private readonly NumericoDac _numeroBicoBomba = new("NUMERO_BICO_DA_BOMBA", 2);
    private readonly NumericoDac _codigoCombustivel = new("COMBUSTIVEL_QUE_VAZA_BICO", 2);
    private readonly NumericoDac _numeroTanque = new("NUMERO_DO_TANQUE", 2);
   
    public Tipo71_Informacoes_Mensais_Bicos_Bombas_Combustivel() : base("71")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField(_numeroSerieBomba);
        AddField(_numeroBicoBomba);
        AddField(_codigoCombustivel);
        AddField(_numeroTanque);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // Read and discarded; only the getter's evaluation has any effect, and the record takes no
        // data from it.
        _ = ParametroDac.ResumoApuracaoIcms;
        _numeroSerieBomba.Value = "";
        _numeroBicoBomba.Value = 0;
        _codigoCombustivel.Value = 0;
        _numeroTanque.Value = 0;

        AppendLine(stringBuilder);
    }
}
