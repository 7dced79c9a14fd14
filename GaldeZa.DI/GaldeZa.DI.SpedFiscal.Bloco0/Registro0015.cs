/*
 * Writes one 0015 line for each substitute entity of the establishment that has a non-empty IE.
 * The same two field objects are reused for every line.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    /// <summary>
    /// Descrição: Substituto tributário
    /// </summary>
    public class Registro0015 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _uf = new Alpha("UF", 2, true, true);
        private readonly Alpha _ie = new Alpha("IE", 14, false, false);

        public Registro0015(IFiscalStore fiscalStore) : base("0015")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_uf);
            AddField(_ie);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Entities with an empty IE are skipped, and when none remain, no line is written at
            // all. Each iteration overwrites both fields before AppendLine.
            foreach (var entidadeSubstitutoTributario in _fiscalStore.Estabelecimento.EntidadeSubstitutoTributarios
                .Where(v => !v.IE.IsEmpty()))
            {
                _uf.Value = entidadeSubstitutoTributario.UF;
                _ie.Value = entidadeSubstitutoTributario.IE.NoSimbols().NoSpaces();
                AppendLine(stringBuilder);
            }
        }
    }
}
