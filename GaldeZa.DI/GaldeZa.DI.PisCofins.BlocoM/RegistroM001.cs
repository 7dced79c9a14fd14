/*
 * Builds the M-block opening record and, at construction, the fixed tree of child records beneath
 * it, all sharing one IContribStore. The store decides both the shape of the tree, since the cash
 * regime drops M100 and M500, and, at output time, whether the block carries any data. Append
 * writes the opening line with a movement indicator and, only when data exists, asks each
 * top-level child to write itself in turn.
 */
using System.Collections.Generic;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM001 : RegistroAbertura
    {
        /// <summary>
        /// Passed unchanged to every child record, so the whole tree reads from one store.
        /// </summary>
        private readonly IContribStore _storeContrib;

        public RegistroM001(IContribStore storeContrib) : base("M001")
        {
            _storeContrib = storeContrib;
            // Runs in the constructor, so the child tree is fixed for the lifetime of this
            // instance; a later change in the store's regime does not add or remove children.
            AddChieldRecords();
        }

        private void AddChieldRecords()
        {
            // M100 is only created outside the cash regime; under it the block has no M100 child
            // at all.
            if (!_storeContrib.IsRegimeCaixa())
            {
                var blocoM100 = new RegistroM100(_storeContrib, new List<IRegistroMovimentoFilho>());
                AddRecord(blocoM100);
            }

            // The nested lists mirror the parent-child layout: M210 owns M211, M215, M220 and
            // M230, and M220 in turn owns M225.
            var blocoM200 = new RegistroM200(_storeContrib, new List<IRegistroFilho>
            {
                new RegistroM205(_storeContrib),
                new RegistroM210(_storeContrib, new List<IRegistroFilho>
                {
                    new RegistroM211(_storeContrib),
                    new RegistroM215(_storeContrib),
                    new RegistroM220(_storeContrib, new List<IRegistroFilho>
                    {
                        new RegistroM225(_storeContrib),
                    }),
                    new RegistroM230(_storeContrib),
                })
            });

            AddRecord(blocoM200);

            var blocoM350 = new RegistroM350(_storeContrib, new List<IRegistroMovimentoFilho>());
            AddRecord(blocoM350);

            var blocoM400 = new RegistroM400(_storeContrib, new List<IRegistroFilho>
            {
                new RegistroM410(_storeContrib),
            });
            AddRecord(blocoM400);

            // Same regime check as for M100, so M100 and M500 are always present or absent
            // together.
            if (!_storeContrib.IsRegimeCaixa())
            {
                var blocoM500 = new RegistroM500(_storeContrib, new List<IRegistroMovimentoFilho>());
                AddRecord(blocoM500);
            }

            var blocoM600 = new RegistroM600(_storeContrib, new List<IRegistroFilho>
            {
                new RegistroM605(_storeContrib),
                new RegistroM610(_storeContrib, new List<IRegistroFilho>()
                {
                    new RegistroM615(_storeContrib),
                    new RegistroM620(_storeContrib),
                    new RegistroM630(_storeContrib),
                }),
            });
            AddRecord(blocoM600);

            var blocoM800 = new RegistroM800(_storeContrib, new List<IRegistroFilho>
            {
                new RegistroM810(_storeContrib),
            });
            AddRecord(blocoM800);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // M400 is judged by its movements rather than by a store list like the other five.
            var movimentosM400 = BlocoMExtentions.MovimentosDoRegistroM400(_storeContrib);

            // The non-short-circuit | does no harm because movimentosM400 is already computed.
            // Example: all five lists empty but M400 movements present gives true, so indicator 0
            // is written and the children follow.
            var hasAnyRecords = (!_storeContrib.M100Records.IsEmpty()
                                 || !_storeContrib.M200Records.IsEmpty()
                                 || !_storeContrib.M350Records.IsEmpty()
                                 || !_storeContrib.M500Records.IsEmpty()
                                 || !_storeContrib.M600Records.IsEmpty()) | movimentosM400;
            AppendLineIndicadorMovimento(stringBuilder, (short)(hasAnyRecords ? 0 : 1));
            // With no data only the opening line, carrying indicator 1, is written.
            if (!hasAnyRecords) return;

            // Children are called without chaveRegistroSuperior, so each one works from the store
            // alone.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
