/*
 * Builds the F001 opening record of block F. At construction it also builds the F010 record
 * beneath it, and the children of F010 depend on the store's regime and activity. Every child
 * shares the same store. Append later writes the F001 line with a movement indicator and, only
 * when movement exists, delegates to the held records in order.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoF
{
    //Abertura do Bloco F
    public class RegistroF001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroF001(IContribStore storeContrib) : base("F001")
        {
            _storeContrib = storeContrib;
            // Runs once at construction, so the child set reflects the regime and activity the
            // store reports at that moment; later store changes do not rebuild it.
            AddRegistroF010();
        }

        private void AddRegistroF010()
        {
            // These five children are added for every store, and their order here is the order
            // they reach F010.
            var registrosFilhos = new List<IRegistroEstabelecimento>
            {
                GetRegistroF100(),
                GetRegistroF120(),
                GetRegistroF130(),
                GetRegistroF150(),
                GetRegistroF200(),
            };

            // The cash-regime records F500, F510 and F525 join only when the store reports regime
            // caixa.
            if (_storeContrib.IsRegimeCaixa())
            {
                registrosFilhos.Add(GetRegistroF500());
                registrosFilhos.Add(GetRegistroF510());
                registrosFilhos.Add(GetRegistroF525());
            }

            // F550 and F560 need both the accrual regime and a non-financial activity, so a
            // financial-activity store on accrual gets neither.
            if (_storeContrib.IsRegimeCompetencia() &&
                _storeContrib.IndicadorAtividade != AtividadePisCofinsEnum.Financeira)
            {
                registrosFilhos.Add(GetRegistroF550());
                registrosFilhos.Add(GetRegistroF560());
            }

            // F600, F700 and F800 always close the list, whatever the regime.
            registrosFilhos.Add(GetRegistroF600());
            registrosFilhos.Add(GetRegistroF700());
            registrosFilhos.Add(GetRegistroF800());
            AddRecord(new RegistroF010(_storeContrib, registrosFilhos));
        }

        private IRegistroEstabelecimento GetRegistroF100()
        {
            var registrosMovimentoFilhos = new List<IRegistroMovimentoFilho>
            {
                new RegistroF111()
            };

            // This F100 type is fully qualified from the PisCofins.BlocoF namespace.
            return new PisCofins.BlocoF.RegistroF100(_storeContrib, registrosMovimentoFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF120()
        {
            var registrosMovimentoFilhos = new List<IRegistroMovimentoFilho>
            {
                new RegistroF129()
            };
            return new RegistroF120(_storeContrib, registrosMovimentoFilhos);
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
            var registrosMovimentoFilhos = new List<IRegistroMovimentoFilho>
            {
                new RegistroF205(),
                new RegistroF210(),
                new RegistroF211(),
            };
            return new RegistroF200(_storeContrib, registrosMovimentoFilhos);
        }

        private IRegistroEstabelecimento GetRegistroF500()
        {
            return new RegistroF500(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF510()
        {
            // F510, like F560, receives only its child list and no store.
            return new RegistroF510(new List<IRegistroMovimentoFilho> { new RegistroF519() });
        }

        private IRegistroEstabelecimento GetRegistroF525()
        {
            return new RegistroF525(_storeContrib);
        }

        private IRegistroEstabelecimento GetRegistroF550()
        {
            var registrosMovimentoFilhos = new List<IRegistroMovimentoFilho>
            {
                new RegistroF559()
            };
            return new RegistroF550(_storeContrib, registrosMovimentoFilhos);
        }
        private IRegistroEstabelecimento GetRegistroF560()
        {
            return new RegistroF560(new List<IRegistroMovimentoFilho> { new RegistroF569() });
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
            // Movement exists if any listed collection has an entry. && binds tighter than ||, so
            // contribution-only movements count only under consolidated bookkeeping.
            var hasMovimento = _storeContrib.F100Records.Any()
                       || _storeContrib.F120Records.Any()
                       || _storeContrib.F130Records.Any()
                       || _storeContrib.F150Records.Any()
                       || _storeContrib.F200Records.Any()
                       || _storeContrib.F600Records.Any()
                       || _storeContrib.F700Records.Any()
                       || _storeContrib.F800Records.Any()
                       || _storeContrib.MovimentoReceitaCaixa.Any()
                       || _storeContrib.MovimentosF550PorLCM.Any()
                       || _storeContrib.Movimentos.SomenteContribuicaoSocial().Any() && _storeContrib.IsEscrituracaoConsolidada();

                // Indicator 0 means movement is present and 1 means none; for example, all
                // collections empty gives 1.
                AppendLineIndicadorMovimento(stringBuilder, (short) (hasMovimento ? 0 : 1));

                // With no movement only the F001 line is written, and every child record is
                // skipped.
                if (!hasMovimento) return;

                foreach (var registro in Registros)
                {
                    // Each held record is written with no parent key, in list order.
                    registro.Append(stringBuilder);
                }
        }
    }
}
