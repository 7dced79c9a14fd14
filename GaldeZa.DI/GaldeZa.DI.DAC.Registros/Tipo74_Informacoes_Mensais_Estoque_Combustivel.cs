/*
 * Writes one "74" line of fuel tank stock, with the tank number, fuel code, opening and closing
 * stock and received volume all set to zero. It is written in every period because no periodicity
 * is checked.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo74_Informacoes_Mensais_Estoque_Combustivel : RegistroDacWithDefaults
{
    private readonly NumericoDac _numeroTanque = new("NUMERO_DO_TANQUE", 2);
    /// <summary>
    /// Carries the same field name as the fuel code in record 71.
    /// </summary>
    private readonly NumericoDac _codigoCombustivel = new("COMBUSTIVEL_QUE_VAZA_BICO", 2);
    private readonly NumericoDac _estoqueAbertura = new("ESTOQUE_DE_ABERTURA", 10);
    private readonly NumericoDac _estoqueFechamento = new("ESTIQUE_DE_FECHAMENTO", 10);
    private readonly NumericoDac _volumeRecebido = new("VOLUME_RECEBIDO", 10);


    public Tipo74_Informacoes_Mensais_Estoque_Combustivel() : base("74")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField(_numeroTanque);
        AddField(_codigoCombustivel);
        AddField(_estoqueAbertura);
        AddField(_estoqueFechamento);
        AddField(_volumeRecebido);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // Read and discarded before the fields are zeroed; no value from it reaches the line.
        _ = ParametroDac.ResumoApuracaoIcms;

        _numeroTanque.Value = 0;
        _codigoCombustivel.Value = 0;
        _estoqueAbertura.Value = 0;
        _estoqueFechamento.Value = 0;
        _volumeRecebido.Value = 0;

        AppendLine(stringBuilder);
    }
}
