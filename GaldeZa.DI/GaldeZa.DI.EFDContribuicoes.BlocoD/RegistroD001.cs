/*
 * Builds and writes the D001 opening record of the D block together with its record tree. The
 * constructor builds one D010 record whose children are the D100 (sometimes), D200, D300, D350,
 * D500 and D600 records. Each of those gets its own fixed list of child records. Writing is driven
 * by Append. Append emits the opening line with a movement indicator and then lets every child
 * write itself. The store passed in is shared by every record in the tree.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroD001(IContribStore storeContrib) : base("D001")
        {
            _storeContrib = storeContrib;

            // The tree is built once here, so Append only walks it and never rebuilds it.
            AddRegistroD010();
        }

        private void AddRegistroD010()
        {
            var lista = new List<IRegistro>();

            // D100 and its children are left out of the tree when the cumulative regime is
            // CompetenciaDetalhada; D200 onward are always added.
            if (_storeContrib.IndicadorRegimeCumulativo != RegimeCumulativoEnum.CompetenciaDetalhada)
            {
                lista.Add(GetRegistroD100());
            }

            // Children are written in list order, so this order decides the order of the groups
            // under each D010 line.
            lista.Add(GetRegistroD200());
            lista.Add(GetRegistroD300());
            lista.Add(GetRegistroD350());
            lista.Add(GetRegistroD500());
            lista.Add(GetRegistroD600());

            // A single D010 record owns the whole list; it repeats these children once per
            // establishment when it writes.
            AddRecord(new RegistroD010(_storeContrib) { Registros = lista });
        }

        private IRegistro GetRegistroD600()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD601(_storeContrib),
                new RegistroD605(_storeContrib),
                new RegistroD609()
            };

            var registro = new RegistroD600(_storeContrib) { Registros = lista };

            return registro;
        }

        private IRegistro GetRegistroD500()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD501(_storeContrib),
                new RegistroD505(_storeContrib)
            };

            var registro = new RegistroD500(_storeContrib) { Registros = lista };

            return registro;
        }

        private IRegistro GetRegistroD350()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD359()
            };

            // Unlike the other parents, D350 is built without the store.
            var registro = new RegistroD350 { Registros = lista };

            return registro;
        }

        private IRegistro GetRegistroD300()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD309()
            };

            var registro = new RegistroD300(_storeContrib) { Registros = lista };

            return registro;
        }

        private IRegistro GetRegistroD200()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD201(_storeContrib),
                new RegistroD205(),
                new RegistroD209(_storeContrib)
            };

            var registro = new RegistroD200(_storeContrib) { Registros = lista };

            return registro;
        }

        private IRegistro GetRegistroD100()
        {
            var lista = new List<IRegistro>
            {
                new RegistroD101(_storeContrib),
                new RegistroD105(_storeContrib),
                new RegistroD111(),
            };

            var registro = new RegistroD100(_storeContrib) { Registros = lista };

            return registro;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Financial stores get no D block output at all, not even the opening line.
            if (_storeContrib.IsFinanceira()) return;

            // There is movement only if at least one store movement matches one of the block's
            // model codes.
            var existeIndicadorMovimento = _storeContrib.Movimentos.SomenteModelos(BlocoD.modelosBlocoD).Any();

            // The indicator is written inverted from the check: 1 when no matching movement
            // exists, 0 when one does.
            AppendLineIndicadorMovimento(stringBuilder, (short)(!existeIndicadorMovimento ? 1 : 0));

            // With no matching movement only the opening line is written, and the child records
            // are never asked to append.
            if (!existeIndicadorMovimento) return;

            // No parent key is passed here; D010 supplies each establishment as the key for its
            // own children.
            foreach (var reg in Registros)
            {
                reg.Append(stringBuilder);
            }
        }
    }
}
