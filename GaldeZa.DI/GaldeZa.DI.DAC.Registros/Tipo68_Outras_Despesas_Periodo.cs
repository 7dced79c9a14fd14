/*
 * Writes one "68" line with the expense code and the value both set to zero, and only for annual
 * periodicity.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo68_Outras_Despesas_Periodo : RegistroDacWithDefaults
{
    private readonly AlphaDac _codigoDespesa = new("CODIGO_DESPESAS_TABELA",3,false,false,null);
    private readonly NumericoDac _valorDespesaso = new("VALOR_DESPESAS",14, true, true, 2);

    public Tipo68_Outras_Despesas_Periodo() : base("68")
    {
        AddFields();
    }

    private void AddFields()
    {
        AddField(_codigoDespesa);
        AddField(_valorDespesaso);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        // The resumo property is read and its value discarded before the periodicity check, so its
        // getter runs even when no line follows.
        _ = ParametroDac.ResumoApuracaoIcms;
        if (ParametroDac.Periodicidade != PeriodicidadeDacEnum.Anual)
            return;
        
        // Zero is written every time; nothing from the parameters feeds these fields.
        _codigoDespesa.Value=0;
        _valorDespesaso.Value=0;
        AppendLine(stringBuilder);
    }
}
