/*
 * Builds DIAPSA lines from a list of Movimento. It keeps only outgoing movements whose state is
 * not "EX", groups them by state and CFOP, and writes one line per group with the group's amounts
 * summed. The list arrives through the two-argument Append, which stores it and then calls the
 * overridden Append that does the grouping. The same field objects are overwritten for every group
 * before AppendLine writes them.
 */
namespace GaldeZa.DI.DIAP.Registros;

using System.Collections.Generic;
using System.Linq;
using GIA.Campos;
using Sped;
using Sped.Extentions;
using Settings;

public class Saidas : RegistroDiap, IRegistroMovimentoDiap
{
    private readonly AlphaGiaSp _cfop = new AlphaGiaSp("Cfop", 5, false, false);
    private readonly AlphaGiaSp _uf = new AlphaGiaSp("Uf", 2, false, false);
    private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("Valor Contabil", 15, true, true, 2);
    private readonly NumericoGiaSp _baseCalculo = new NumericoGiaSp("Base Calculo", 15, true, true, 2);
    private readonly NumericoGiaSp _valorImposto = new NumericoGiaSp("Valor Imposto", 15, true, true, 2);
    private readonly NumericoGiaSp _valorIsentas = new NumericoGiaSp("Valor Isentas", 15, true, true, 2);
    private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("Valor Outras", 15, true, true, 2);
    private readonly NumericoGiaSp _valorIpi = new NumericoGiaSp("Valor Ipi", 15, true, true, 2);
    private readonly NumericoGiaSp _valorRetido = new NumericoGiaSp("Valor Retido", 15, true, true, 2);
    /// <summary>
    /// Set only by the two-argument Append and kept afterwards, so a later single-argument call
    /// reuses the last list.
    /// </summary>
    private List<Movimento> _movimentos;

    public Saidas() : base("DIAPSA")
    {
        // The fields are registered in the constructor, so they are in place before any
        // AppendLine.
        AddFields();
    }

    private void AddFields()
    {
        AddField(_cfop);
        AddField(_uf);
        AddField(_valorContabil);
        AddField(_baseCalculo);
        AddField(_valorImposto);
        AddField(_valorIsentas);
        AddField(_valorOutras);
        AddField(_valorIpi);
        AddField(_valorRetido);
    }

    public override void Append(IStringBuilder stringBuilder)
    {
        //realiza o calculo dos agrupamentos aqui
        var grupo = _movimentos.SomenteSaidas().SomenteSemEstados("EX").GroupBy(c => new { c.Estado, c.Cfop });
        foreach (var g in grupo)
        {
            // The CFOP text is parsed as a decimal and reformatted with a group separator from the
            // current culture. For example, "5102" becomes "5.102" under pt-BR or "5,102" under
            // en-US, which is five characters and matches the field width. Text that cannot be
            // parsed throws here.
            var converteCfop = string.Format("{0:#,0}", decimal.Parse(g.Key.Cfop));
            _cfop.Value = converteCfop;
            _uf.Value = g.Key.Estado;
            // Each amount is reassigned for every group, so nothing carries over from the previous
            // group. An ICMS total lands in three fields: the base in _baseCalculo, the tax in
            // _valorImposto and ValorIcmsSt in _valorRetido.
            _valorContabil.Value = g.Sum(c => c.ValorContabil);
            _baseCalculo.Value = g.Sum(c => c.BaseIcms);
            _valorImposto.Value = g.Sum(c => c.ValorIcms);
            _valorIsentas.Value = g.Sum(c => c.ValorIcsmIsentas);
            _valorOutras.Value = g.Sum(c => c.ValorIcmsOutras);
            _valorIpi.Value = g.Sum(c => c.ValorIpi);
            _valorRetido.Value = g.Sum(c => c.ValorIcmsSt);
            AppendLine(stringBuilder);
        }
    }

    public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
    {
        // The list has to be stored before delegating, because the override reads _movimentos
        // rather than taking a parameter.
        _movimentos = movimentos;
        Append(stringBuilder);
    }
}
