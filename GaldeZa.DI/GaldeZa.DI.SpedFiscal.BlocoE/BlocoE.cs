/*
 * Builds the E block as a tree of records. E001 is the root, with three fixed branches headed by
 * E100, E200 and E300. An E500 branch is added only for industrial establishments. Each child is
 * attached to the record it must be written under. Every record except E312 and E313 receives the
 * same fiscal store, and the block's top-level list ends up holding E001 followed by E990.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class BlocoE : Bloco
    {
        public BlocoE(IFiscalStore fiscalStore)
        {
            IncluirRegistrosDoBloco(fiscalStore);
        }

        private void IncluirRegistrosDoBloco(IFiscalStore fiscalStore)
        {
            var e001 = new RegistroE001();
            // AddRecord returns the child typed as the generic argument, so the result can serve
            // as the parent for the next level down.
            var e100 = e001.AddRecord<RegistroE100>(new RegistroE100(fiscalStore));

            var e110 = e100.AddRecord<RegistroE110>(new RegistroE110(fiscalStore));
            var e111 = e110.AddRecord<RegistroE111>(new RegistroE111(fiscalStore));
            e110.AddRecord<RegistroE115>(new RegistroE115(fiscalStore));
            e110.AddRecord<RegistroE116>(new RegistroE116(fiscalStore));
            e111.AddRecord<RegistroE112>(new RegistroE112(fiscalStore));
            var e113 = e111.AddRecord<RegistroE113>(new RegistroE113(fiscalStore));
            e113.AddRecord<RegistroE116>(new RegistroE116(fiscalStore));

            var e200 = e001.AddRecord<RegistroE200>(new RegistroE200(fiscalStore));
            var e210 = e200.AddRecord<RegistroE210>(new RegistroE210(fiscalStore));
            e210.AddRecord<RegistroE250>(new RegistroE250(fiscalStore));

            var e300 = e001.AddRecord<RegistroE300>(new RegistroE300(fiscalStore));
            var e310 = e300.AddRecord<RegistroE310>(new RegistroE310(fiscalStore));
            var e311 = e310.AddRecord<RegistroE311>(new RegistroE311(fiscalStore));
            e311.AddRecord<RegistroE312>(new RegistroE312());
            e311.AddRecord<RegistroE313>(new RegistroE313());
            e310.AddRecord<RegistroE316>(new RegistroE316(fiscalStore));

            // Any activity indicator other than IndustrialOrTreatedIndustrial leaves out the whole
            // E500/E510/E520/E530/E531 branch.
            if (fiscalStore.Estabelecimento.IndicadorAtividade == AtividadeEnum.IndustrialOrTreatedIndustrial)
            {
                var e500 = e001.AddRecord<RegistroE500>(new RegistroE500(fiscalStore));
                e500.AddRecord<RegistroE510>(new RegistroE510(fiscalStore));
                e500.AddRecord<RegistroE520>(new RegistroE520(fiscalStore));
                // E531 is not attached with AddRecord. It goes into E530's constructor as an
                // IRegistroFilho list, so E530 decides when and with what data E531 is written.
                e500.AddRecord<RegistroE530>(
                    new RegistroE530(
                        fiscalStore,
                        new List<IRegistroFilho> { new RegistroE531(fiscalStore) }));
            }

            // E990 receives the finished e001 tree, and it is placed after E001 in the block's
            // list.
            Registros = new List<IRegistro>
            {
                e001,
                new RegistroE990(e001)
            };
        }
    }
}
