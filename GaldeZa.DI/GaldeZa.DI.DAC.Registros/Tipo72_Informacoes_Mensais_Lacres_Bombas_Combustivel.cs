/*
 * Writes one "72" line with an empty pump serial number and a zero seal number, in every period,
 * because no periodicity is checked.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo72_Informacoes_Mensais_Lacres_Bombas_Combustivel : RegistroDacWithDefaults
{
    private readonly AlphaDac _numeroSerieBomba = new("NUMERO_DE_SERIE_DA_BOMBA", 20, false, false, null);
    private readonly NumericoDac _numeroLacreBomba = new("NUMERO_LACRE_BOMBA", 10);
    
    public Tipo72_Informacoes_Mensais_Lacres_Bombas_Combustivel() : base("72")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField(_numeroSerieBomba);
        AddField(_numeroLacreBomba);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        _ = ParametroDac.ResumoApuracaoIcms;

        // Both values are set before each AppendLine because the field objects persist across
        // calls to Append.
        _numeroSerieBomba.Value = "";
        _numeroLacreBomba.Value = 0;
        AppendLine(stringBuilder);
    }
}
