/*
 * Declares the "70" record layout of pump serial number, manufacturer and model, but Append writes
 * nothing, so no "70" line appears in the output whatever the parameters hold.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo70_Informacoes_Mensais_Bombas_Combustivel : RegistroDacWithDefaults
{
    private readonly AlphaDac _numeroSerieBomba = new("NUMERO_DE_SERIE_DA_BOMBA", 20, false, false, null);
    private readonly AlphaDac _nomeFabricante = new("NOME_FABRICANTE", 40, false, false, null);
    private readonly AlphaDac _modeloDaBomba = new("MODELO_BOMBA", 40, false, false, null);

    /// <summary>
    /// The fields are still registered, which gives the record its layout even though no value is
    /// ever assigned to them.
    /// </summary>
    public Tipo70_Informacoes_Mensais_Bombas_Combustivel() : base("70")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField( _numeroSerieBomba);
        AddField(_nomeFabricante);
        AddField(_modeloDaBomba);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
    }
}
