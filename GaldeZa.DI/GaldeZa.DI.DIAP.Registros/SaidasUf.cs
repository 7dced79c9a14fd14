/*
 * Produces the DIAPUS record. Append clears the UF to empty and sets every amount field to zero,
 * then writes one line with AppendLine. The two-argument overload required by
 * IRegistroMovimentoDiap stores the movements list and delegates to that same Append. Each call
 * therefore emits exactly one line.
 */
namespace GaldeZa.DI.DIAP.Registros;

using System.Collections.Generic;
using GIA.Campos;
using Sped;
using Settings;

public class SaidasUf : RegistroDiap, IRegistroMovimentoDiap
{
    private readonly AlphaGiaSp _uf = new AlphaGiaSp("Uf", 2, false, false);
    private readonly NumericoGiaSp _valorContabilContribuinte = new NumericoGiaSp("Valor Contábil Contribuinte", 15, true, true, 2);
    private readonly NumericoGiaSp _valorContabilNaoContribuinte = new NumericoGiaSp("Valor Contábil Não Contribuinte", 15, true, true, 2);
    private readonly NumericoGiaSp _baseCalculoContribuinte = new NumericoGiaSp("Valor Base de Cálculo Contribuinte", 15, true, true, 2);
    private readonly NumericoGiaSp _baseCalculoNaoContribuinte = new NumericoGiaSp("Valor Base de Não Cálculo Contribuinte", 15, true, true, 2);
    private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("Valor Outras", 15, true, true, 2);
    private readonly NumericoGiaSp _demaisValores = new NumericoGiaSp("Valor Demais valores", 15, true, true, 2);
    private readonly NumericoGiaSp _valorSt = new NumericoGiaSp("Valor Substituição Tributária", 15, true, true, 2);
    private List<Movimento> _movimentos;

    public SaidasUf() : base("DIAPUS")
    {
        // The fields are registered at construction so AppendLine can write them on the first
        // call.
        AddFields();
    }

    private void AddFields()
    {
        AddField(_uf);
        AddField(_valorContabilContribuinte);
        AddField(_valorContabilNaoContribuinte);
        AddField(_baseCalculoContribuinte);
        AddField(_baseCalculoNaoContribuinte);
        AddField(_valorOutras);
        AddField(_demaisValores);
        AddField(_valorSt);
    }

    public override void Append(IStringBuilder stringBuilder)
    {
        // Every field is reset before writing, so repeated calls produce the same line and keep no
        // values from an earlier call.
        _uf.Value = string.Empty;
        _valorContabilContribuinte.Value = 0m;
        _valorContabilNaoContribuinte.Value = 0m;
        _baseCalculoContribuinte.Value = 0m;
        _baseCalculoNaoContribuinte.Value = 0m;
        _valorOutras.Value = 0m;
        _demaisValores.Value = 0m;
        _valorSt.Value = 0m;
        AppendLine(stringBuilder);
    }

    public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
    {
        // Matches the Saidas overload: the list is stored, and then the single-argument Append
        // writes the line.
        _movimentos = movimentos;
        Append(stringBuilder);
    }
}
