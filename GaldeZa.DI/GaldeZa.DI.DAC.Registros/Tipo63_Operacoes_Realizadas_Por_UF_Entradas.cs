/*
 * Writes one "63" line per state (UF) of incoming movements, with totals of accounting value, ICMS
 * base, other ICMS and electric-energy ICMS ST. The fields are registered once in the constructor
 * and reused, so Append overwrites every value for each state group before AppendLine writes the
 * line. Nothing is written unless periodicity is annual.
 */
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using Obberel.Framework;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos.Enum;

namespace GaldeZa.DI.DAC.Registros;

public class Tipo63_Operacoes_Realizadas_Por_UF_Entradas : RegistroDac
{
    /// <summary>
    /// Injected through the constructor, unlike the sibling records, which read the inherited
    /// ParametroDac.
    /// </summary>
    private readonly IParametroDac _parametroDac;
    private readonly AlphaDac _uf = new("UF", 2, false, false, null);
    private readonly NumericoDac _valorContabil = new("VL_CONTABIL", 14, true, true, 2);
    private readonly NumericoDac _valorBaseCalculo = new("VL_BASE_CALCULO", 14, true, true, 2);
    private readonly NumericoDac _valorOutras = new("VL_OUTRAS", 14, true, true, 2);
    private readonly NumericoDac _valorIcmsStPetroleoEnergia = new("VL_ICMS_ST_PETROLEO_ENERGIA", 14, true, true, 2);
    private readonly NumericoDac _valorIcmsSt_Outros = new("VL_ICMS_ST_OUTROS", 14, true, true, 2);

    public Tipo63_Operacoes_Realizadas_Por_UF_Entradas(IParametroDac parametroDac) : base("63")
    {
        AddFields();
        _parametroDac = parametroDac;
    }

    private void AddFields()
    {
        AddField(_uf);
        AddField(_valorContabil);
        AddField(_valorBaseCalculo);
        AddField(_valorOutras);
        AddField(_valorIcmsStPetroleoEnergia);
        AddField(_valorIcmsSt_Outros);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
        if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual)
            return;

        // ToList takes the filtered movements once, so the grouping and the per-group sums all
        // work over the same snapshot.
        var me = _parametroDac.Movimentos.SomenteEntradas().SomenteSemEstados("AL", "EX").ToList();
        // Groups by state and sorts ascending: movements from SP, BA and SP give two lines, BA
        // first, then SP with both SP movements summed.
        var groupedList = me.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado);

        foreach (var entrada in groupedList)
        {
            _uf.Value = entrada.Key.Estado;
            if (!entrada.IsEmpty())
            {
                _valorContabil.Value = entrada.Sum(c => c.ValorContabil);
                _valorBaseCalculo.Value = entrada.Sum(c => c.BaseIcms);
                _valorOutras.Value = entrada.Sum(c => c.ValorIcmsOutras);
                // Only movements that pass SomenteEnergiaEletrica count here; a group with none of
                // them gets 0.
                _valorIcmsStPetroleoEnergia.Value = entrada.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);
                _valorIcmsSt_Outros.Value = 0m;
                AppendLine(stringBuilder);
            }
        }
    }
}
