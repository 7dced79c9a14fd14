/*
 * Opens the F block and builds its whole record tree when constructed. A single F010 record holds
 * the per-establishment records: F100 to F200 and F600 to F800 are always included, while the
 * cash-regime group (F500, F510, F525) and the accrual-regime group (F550, F560) depend on the
 * store's regime flags. The regime flags are read at construction, but the record lists are read
 * only at Append. When appended, it writes the opening line with a movement indicator and then,
 * only if the store holds F-block data, appends its child records.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroF001(IContribStore storeContrib) : base("F001")
        {
            _storeContrib = storeContrib;
            // The child tree is built once here, so the regime checks inside reflect the store's
            // state at construction, not at Append.
            AddRegistroF010();
        }

        private void AddRegistroF010()
        {
            // The order of this list is the order in which F010 appends each establishment's
            // records.
            var registrosEstabelecimento = new List<IRegistroEstabelecimento>
                                               {
                                                   GetRegistroF100(),
                                                   GetRegistroF120(),
                                                   GetRegistroF130(),
                                                   GetRegistroF150(),
                                                   GetRegistroF200()
                                               };

            // The two regime checks are independent: if both are true, both groups are added, and
            // if neither is true, only the fixed records remain.
            if (_storeContrib.IsRegimeCaixa())
            {
                registrosEstabelecimento.Add(GetRegistroF500());
                registrosEstabelecimento.Add(GetRegistroF510()); 
                registrosEstabelecimento.Add(GetRegistroF525());
            }

            if (_storeContrib.IsRegimeCompetencia())
            {
                registrosEstabelecimento.Add(GetRegistroF550());
                registrosEstabelecimento.Add(GetRegistroF560());
            }
            
            // These are added after any regime-dependent records, so they always come last for
            // each establishment.
            registrosEstabelecimento.Add(GetRegistroF600());
            registrosEstabelecimento.Add(GetRegistroF700());
            registrosEstabelecimento.Add(GetRegistroF800());

            // F010 is the only record registered directly under F001 here; every other record
            // built above hangs beneath it.
            AddRecord<RegistroF010>(new RegistroF010(_storeContrib, registrosEstabelecimento));
        }

        private IRegistroEstabelecimento GetRegistroF100()
        {
            // F100 is given F111 as its only child.
            var registroFilhos = new List<IRegistroMovimentoFilho>
                                     {
                                         new RegistroF111()
                                     };

            return new RegistroF100(_storeContrib, registroFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF120()
        {
            var registroFilhos = new List<IRegistroMovimentoFilho>
                                     {
                                         new RegistroF129()
                                     };
            
            return new RegistroF120(_storeContrib, registroFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF130()
        {
            return new RegistroF130(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF150()
        {
            return new RegistroF150(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF200()
        {
            var registroFilhos = new List<IRegistroMovimentoFilho>
                                     {
                                         new RegistroF205(),
                                         new RegistroF210(),
                                         new RegistroF211()
                                     };

            return new RegistroF200(_storeContrib, registroFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF500()
        {
            return new RegistroF500(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF510()
        {
            // F510 and F560 are built with their child record only, without the store.
            return new RegistroF510(new List<IRegistroMovimentoFilho>
                                        {
                                            new RegistroF519()
                                        });
        }

        private IRegistroEstabelecimento GetRegistroF525()
        {
            return new RegistroF525(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF550()
        {
            var registroFilhos = new List<IRegistroMovimentoFilho>
                                     {
                                         new RegistroF559()
                                     };

            return new RegistroF550(_storeContrib, registroFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF560()
        {
            return new RegistroF560(new List<IRegistroMovimentoFilho>
                                        {
                                            new RegistroF569()
                                        });
        }

        private IRegistroEstabelecimento GetRegistroF600()
        {
            return new RegistroF600(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF700()
        {
            return new RegistroF700(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF800()
        {
            return new RegistroF800(_storeContrib);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Because && binds tighter than ||, the last term counts consolidated-bookkeeping
            // social-contribution movements only when IsEscrituracaoConsolidada is true. No F500
            // to F560 list is queried; the cash-regime side enters only through
            // MovimentoReceitaCaixa.
            var existsRegistros = _storeContrib.F100Records.Any()
                                || _storeContrib.F120Records.Any()
                                || _storeContrib.F130Records.Any()
                                || _storeContrib.F150Records.Any()
                                || _storeContrib.F200Records.Any()
                                || _storeContrib.F600Records.Any()
                                || _storeContrib.F700Records.Any()
                                || _storeContrib.F800Records.Any()
                                || _storeContrib.MovimentoReceitaCaixa.Any()
                                || _storeContrib.Movimentos.SomenteContribuicaoSocial().Any() && _storeContrib.IsEscrituracaoConsolidada();

                // The indicator is 0 when any data exists and 1 when none does; for example, a
                // store whose only F-block data is a single F700 record yields 0.
                AppendLineIndicadorMovimento(stringBuilder, (short)(!existsRegistros ? 1 : 0));

            // With no data, only the opening line is written, and F010 with all its descendants is
            // skipped.
            if (!existsRegistros)
            {
                return;
            }

            // Registros holds the F010 added in the constructor, and it is called with no parent
            // key.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
