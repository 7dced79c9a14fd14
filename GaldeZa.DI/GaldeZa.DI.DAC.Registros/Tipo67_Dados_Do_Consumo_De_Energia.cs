/*
 * Writes the single "67" line with the meter number and the kWh consumption taken directly from
 * the inherited ParametroDac, and only when periodicity is annual; any other period produces no
 * line.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo67_Dados_Do_Consumo_De_Energia : RegistroDacWithDefaults
{
    private readonly NumericoDac _numeroMedidor = new("NUMERO_MEDIDOR", 8);
    private readonly NumericoDac _quantidadeConsumo = new("QUANTIDADE_DE_CONSUMO_EM_KWH", 14);


    public Tipo67_Dados_Do_Consumo_De_Energia() : base("67")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField(_numeroMedidor);
        AddField(_quantidadeConsumo);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // Read once into a local so that the check and both assignments use the same parameter
        // object.
        var parametroDac = ParametroDac;
        if (parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual)
            return;
        _numeroMedidor.Value = parametroDac.NumeroMedidor;
        _quantidadeConsumo.Value = parametroDac.QuantidadeConsumo;
        AppendLine(stringBuilder);
    }
}
