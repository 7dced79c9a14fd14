/*
 * Builds a fiscal file as a tree of blocks and registers and passes it to the base Arquivo, which
 * writes it out. CreateFile loads movement data into the IFiscalStore first, then AddBlocos
 * attaches the blocks in a fixed sequence: 0, B, C, D, E, G, H, K, 1 and 9. Each block-building
 * method follows the same pattern. It creates an empty block, builds its registers from the same
 * store, links them into a parent/child hierarchy under an opening register, and adds the opening
 * register followed by a closing register that receives it. Some registers are included only for
 * certain layout-version values, store flags or start dates, so the shape of the tree changes with
 * the store's contents.
 */
using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Bloco0;
using GaldeZa.DI.SpedFiscal.Bloco9;
using GaldeZa.DI.SpedFiscal.Bloco1;
using GaldeZa.DI.SpedFiscal.BlocoB;
using GaldeZa.DI.SpedFiscal.BlocoC;
using GaldeZa.DI.SpedFiscal.BlocoD;
using GaldeZa.DI.SpedFiscal.BlocoE;
using GaldeZa.DI.SpedFiscal.BlocoG;
using GaldeZa.DI.SpedFiscal.BlocoH;
using GaldeZa.DI.SpedFiscal.BlocoK;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// Fiscal-file variant of Arquivo whose content is built entirely from one IFiscalStore each
    /// time CreateFile runs.
    /// </summary>
    public class SpedFiscalArquivo : Arquivo
    {
        /// <summary>
        /// The only data source for every register built here. Methods take a fiscalStore parameter
        /// but also read this field. Because AddBlocos is called only with this field, both refer
        /// to the same instance.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// Passes fixed identification arguments to the base constructor. It rejects a null store
        /// right away, so the block builders can dereference it without further checks.
        /// </summary>
        public SpedFiscalArquivo(IFiscalStore fiscalStore)
            : base("SFDv", true)
        {
            // Failing here raises ArgumentNullException at construction time, instead of a
            // NullReferenceException later inside CreateFile.
            if (fiscalStore == null)
            {
                throw new ArgumentNullException("fiscalStore", "Parametro não pode ser nulo");
            }
            _fiscalStore = fiscalStore;
        }

        /// <summary>
        /// Order matters. Movement data is loaded, the block tree is built, and only then does the
        /// base class produce the file and return its result.
        /// </summary>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Loading runs before any register is constructed. Any register that reads the store
            // while being built or written therefore sees the loaded movement.
            _fiscalStore.LoadMoviment();
            // The tree must be complete before base.CreateFile runs, because the base class writes
            // whatever blocks have been added by then.
            AddBlocos(_fiscalStore);
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        /// <summary>
        /// Fixes the order of blocks in the file. Blocks B and K may be skipped, depending on the
        /// layout version returned by the store.
        /// </summary>
        private void AddBlocos(IFiscalStore fiscalStore)
        {
            // Block 0 is built as a single object that takes the store, rather than being
            // assembled register by register here.
            AddBloco(new Bloco0.Bloco0(fiscalStore));
            AddBlocoB(fiscalStore);
            AddBlocoC(fiscalStore);
            AddBlocoD(fiscalStore);
            AddBlocoE(fiscalStore);
            AddBlocoG(fiscalStore);
            AddBlocoH(fiscalStore);
            AddBlocoK(fiscalStore);
            AddBloco1(fiscalStore);
            // Block 9 receives the file itself rather than the store, and it is added last. Every
            // other block is therefore already attached when it is constructed.
            AddBloco(new Bloco9.Bloco9(this));
        }

        /// <summary>
        /// Builds block 1 under Registro1001. Some children are given their own sub-registers
        /// through constructor lists, while others are appended to Registro1001 afterward in the
        /// order they must appear.
        /// </summary>
        private void AddBloco1(IFiscalStore fiscalStore)
        {
            // AddBloco returns the block just added, so registers appended to bloco1.Registros
            // below become part of the file's block.
            var bloco1 = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registro1001 = new Registro1001(fiscalStore);
            var registro1010 = new Registro1010(fiscalStore);
            // Nesting is declared through constructor lists. Here 1110 sits under 1105, which sits
            // under 1100.
            var registro1100 = new Registro1100(fiscalStore, new List<IRegistroFilho>
            {
                new Registro1105(_fiscalStore, new List<IRegistroFilho>
                {
                    new Registro1110(fiscalStore)
                })
            });
            var registro1200 = new Registro1200(fiscalStore, new List<IRegistroFilho>
            {
                new Registro1210(_fiscalStore)
            });
            var registro1250 = new Registro1250(fiscalStore);
            var registro1255 = new Registro1255(fiscalStore);
            var registro1300 = new Registro1300(fiscalStore, new List<IRegistroFilho>
            {
                new Registro1310(new List<IRegistroFilho>
                {
                    new Registro1320()
                })
            });
            var registro1350 = new Registro1350(fiscalStore, new List<IRegistroFilho>
            {
                new Registro1360(),
                new Registro1370(),
            });
            var registro1390 = new Registro1390(fiscalStore, new List<IRegistroFilho>
            {
                new Registro1391(fiscalStore),
            });
            var registro1400 = new Registro1400(fiscalStore);
            var registro1600 = new Registro1600(fiscalStore);
            var registro1601 = new Registro1601(_fiscalStore);
            var registro1700 = new Registro1700(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1710(),
            });
            var registro1900 = new Registro1900(_fiscalStore, new List<IRegistroFilho>
            {
                new Registro1910(_fiscalStore),
                new Registro1920(_fiscalStore),
                new Registro1921(_fiscalStore),
                new Registro1925(_fiscalStore),
                new Registro1926(_fiscalStore),
            });
            var registro1960 = new Registro1960(_fiscalStore);
            // Registro1975 is constructed without a store and exists only as a child of 1970.
            var registro1970 = new Registro1970(_fiscalStore, new List<IRegistroFilho>() { new Registro1975() });
            var registro1980 = new Registro1980(_fiscalStore);
            // The order of these Add calls is the order of the children under 1001, so reordering
            // them changes the output sequence.
            registro1001.Registros.Add(registro1010);
            registro1001.Registros.Add(registro1100);
            registro1001.Registros.Add(registro1200);
            registro1001.Registros.Add(registro1250);
            registro1001.Registros.Add(registro1255);
            registro1001.Registros.Add(registro1300);
            registro1001.Registros.Add(registro1350);
            registro1001.Registros.Add(registro1390);
            registro1001.Registros.Add(registro1400);
            // Exactly one of 1600 and 1601 is included. A store whose DataInicio falls before the
            // cutoff date in the code gets 1600, and any later start gets 1601. Both objects are
            // still constructed either way.
            if (_fiscalStore.DataInicio < new DateTime(2022, 01, 01))
                registro1001.Registros.Add(registro1600);
            else
                registro1001.Registros.Add(registro1601);
            registro1001.Registros.Add(registro1700);
            registro1001.Registros.Add(registro1900);
            registro1001.Registros.Add(registro1960);
            registro1001.Registros.Add(registro1970);
            registro1001.Registros.Add(registro1980);
            // The opening register is added to the block before the closing one, and the closing
            // register is given the opening register.
            bloco1.Registros.Add(registro1001);
            bloco1.Registros.Add(new Registro1990(registro1001));
        }

        /// <summary>
        /// Block K is added only when the layout version enum has a numeric value of 10 or more.
        /// Below that, the file has no K block at all.
        /// </summary>
        private void AddBlocoK(IFiscalStore fiscalStore)
        {
            if ((int)fiscalStore.VersaoLayoutEnum < 10)
                return;

            AdicionarBlocoK(fiscalStore);
        }

        /// <summary>
        /// Builds block K under RegistroK001. Most children carry their own sub-registers through
        /// constructor lists.
        /// </summary>
        private void AdicionarBlocoK(IFiscalStore fiscalStore)
        {
            // As in the other builders, the returned block is filled directly through its
            // Registros list.
            var blocoK = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroK001 = new RegistroK001(fiscalStore);
            var registroK010 = new RegistroK010(fiscalStore);
            var registroK100 = new RegistroK100(fiscalStore);
            var registroK200 = new RegistroK200(fiscalStore);
            var registroK210 = new RegistroK210(fiscalStore, new List<IRegistroFilho> { new RegistroK215() });
            var registroK220 = new RegistroK220(fiscalStore);
            var registroK230 = new RegistroK230(_fiscalStore, new List<IRegistroFilho> { new RegistroK235() });
            var registroK250 = new RegistroK250(_fiscalStore, new List<IRegistroFilho> { new RegistroK255(_fiscalStore) });
            var registroK260 = new RegistroK260(_fiscalStore, new List<IRegistroFilho> { new RegistroK265() });
            var registroK270 = new RegistroK270(_fiscalStore, new List<IRegistroFilho> { new RegistroK275() });
            var registroK280 = new RegistroK280(_fiscalStore);
            var registroK290 = new RegistroK290(_fiscalStore, new List<IRegistroFilho> { new RegistroK291(), new RegistroK292() });
            var registroK300 = new RegistroK300(_fiscalStore, new List<IRegistroFilho> { new RegistroK301(), new RegistroK302() });
            // K010 is constructed in all cases but linked only when the layout value is 17 or
            // more. For example, a value of 15 yields a K block that starts at K100.
            if ((int)fiscalStore.VersaoLayoutEnum >= 17)
            {
                registroK001.Registros.Add(registroK010);
            }
            registroK001.Registros.Add(registroK100);
            registroK001.Registros.Add(registroK200);
            registroK001.Registros.Add(registroK210);
            registroK001.Registros.Add(registroK220);
            registroK001.Registros.Add(registroK230);
            registroK001.Registros.Add(registroK250);
            registroK001.Registros.Add(registroK260);
            registroK001.Registros.Add(registroK270);
            registroK001.Registros.Add(registroK280);
            registroK001.Registros.Add(registroK290);
            registroK001.Registros.Add(registroK300);
            // K001 and its children come first, followed by the closing K990, which is built from
            // K001.
            blocoK.Registros.Add(registroK001);
            blocoK.Registros.Add(new RegistroK990(registroK001));
        }

        /// <summary>
        /// Builds block H as a chain: H001 contains H005, H005 contains H010, and H010 contains
        /// H020 and H030.
        /// </summary>
        private void AddBlocoH(IFiscalStore fiscalStore)
        {
            var blocoH = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroH001 = new RegistroH001(fiscalStore);
            var registroH005 = new RegistroH005(fiscalStore);
            var registroH010 = new RegistroH010(fiscalStore);
            var registroH020 = new RegistroH020(fiscalStore);
            var registroH030 = new RegistroH030(fiscalStore);
            // Each Add hangs a register under the one before it in the chain, rather than placing
            // them all at the same level.
            registroH001.Registros.Add(registroH005);
            registroH005.Registros.Add(registroH010);
            registroH010.Registros.Add(registroH020);
            registroH010.Registros.Add(registroH030);

            blocoH.Registros.Add(registroH001);
            blocoH.Registros.Add(new RegistroH990(registroH001));
        }

        /// <summary>
        /// Builds block G under RegistroG001, using a separate attachment method for the children
        /// of G125.
        /// </summary>
        private void AddBlocoG(IFiscalStore fiscalStore)
        {
            var blocoG = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroG001 = new RegistroG001(fiscalStore);
            var registroG110 = new RegistroG110(fiscalStore);
            var registroG125 = new RegistroG125(fiscalStore);
            var registroG126 = new RegistroG126(fiscalStore);
            var registroG130 = new RegistroG130(fiscalStore);
            var registroG140 = new RegistroG140(fiscalStore);
            registroG001.Registros.Add(registroG110);
            registroG001.Registros.Add(registroG125);
            // G126 and G130 are attached to G125 through AppendRegistroCiapFilho rather than
            // through its Registros list. G140 then hangs under G130.
            registroG125.AppendRegistroCiapFilho(registroG126);
            registroG125.AppendRegistroCiapFilho(registroG130);
            registroG130.Registros.Add(registroG140);

            blocoG.Registros.Add(registroG001);
            blocoG.Registros.Add(new RegistroG990(registroG001));
        }

        /// <summary>
        /// Builds block E as four sub-trees under RegistroE001, rooted at E100, E200, E300 and
        /// E500. They are appended in that order, with E115 and E116 placed between the E100 and
        /// E200 groups.
        /// </summary>
        private void AddBlocoE(IFiscalStore fiscalStore)
        {
            var blocoE = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            // E001 is the only opening register in this file constructed without the store.
            var registroE001 = new RegistroE001();

            var registroE100 = new RegistroE100(fiscalStore);
            var registroE110 = new RegistroE110(fiscalStore);
            var registroE111 = new RegistroE111(fiscalStore);
            var registroE112 = new RegistroE112(fiscalStore);
            var registroE113 = new RegistroE113(fiscalStore);
            var registroE115 = new RegistroE115(fiscalStore);
            var registroE116 = new RegistroE116(fiscalStore);
            // E110 is under E100, E111 is under E110, and E112 and E113 are both under E111.
            registroE001.Registros.Add(registroE100);
            registroE100.Registros.Add(registroE110);
            registroE110.Registros.Add(registroE111);
            registroE111.Registros.Add(registroE112);
            registroE111.Registros.Add(registroE113);
            // E115 and E116 are direct children of E001, not of E100. Their position in the Add
            // sequence puts them after the E100 sub-tree.
            registroE001.Registros.Add(registroE115);
            registroE001.Registros.Add(registroE116);

            var registroE200 = new RegistroE200(fiscalStore);
            var registroE210 = new RegistroE210(fiscalStore);
            var registroE220 = new RegistroE220(fiscalStore);
            var registroE230 = new RegistroE230(fiscalStore);
            var registroE240 = new RegistroE240(fiscalStore);
            var registroE250 = new RegistroE250(fiscalStore);
            // Under E200, E210 has two children, E220 and E250, and E230 and E240 hang under E220.
            registroE001.Registros.Add(registroE200);
            registroE200.Registros.Add(registroE210);
            registroE210.Registros.Add(registroE220);
            registroE210.Registros.Add(registroE250);
            registroE220.Registros.Add(registroE230);
            registroE220.Registros.Add(registroE240);

            var registroE300 = new RegistroE300(fiscalStore);
            var registroE310 = new RegistroE310(fiscalStore);
            var registroE311 = new RegistroE311(fiscalStore);
            var registroE316 = new RegistroE316(fiscalStore);
            // E311 goes under E310, while E316 is a second direct child of E300.
            registroE001.Registros.Add(registroE300);
            registroE300.Registros.Add(registroE310);
            registroE310.Registros.Add(registroE311);
            registroE300.Registros.Add(registroE316);

            var registroE500 = new RegistroE500(fiscalStore);
            var registroE510 = new RegistroE510(fiscalStore);
            var registroE520 = new RegistroE520(fiscalStore);
            // E531 is supplied through the constructor list of E530, while E510, E520 and E530 are
            // appended to E500.
            var registroE530 = new RegistroE530(fiscalStore, new List<IRegistroFilho> { new RegistroE531(fiscalStore) });
            registroE001.Registros.Add(registroE500);
            registroE500.Registros.Add(registroE510);
            registroE500.Registros.Add(registroE520);
            registroE500.Registros.Add(registroE530);

            blocoE.Registros.Add(registroE001);
            blocoE.Registros.Add(new RegistroE990(registroE001));
        }

        /// <summary>
        /// Builds block D by constructing every register first and then linking them. Seven
        /// top-level groups sit under RegistroD001, and their children are attached through
        /// AppendRegistroMovimentoFilho or AppendRegistroFilho.
        /// </summary>
        private void AddBlocoD(IFiscalStore fiscalStore)
        {
            var blocoD = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroD001 = new RegistroD001(fiscalStore);
            var registroD100 = new RegistroD100(fiscalStore);
            var registroD110 = new RegistroD110(fiscalStore);
            var registroD120 = new RegistroD120(fiscalStore);
            var registroD190 = new RegistroD190();
            var registroD195 = new RegistroD195(fiscalStore);
            var registroD197 = new RegistroD197(fiscalStore);
            var registroD300 = new RegistroD300(fiscalStore);
            var registroD301 = new RegistroD301();
            var registroD310 = new RegistroD310();
            var registroD500 = new RegistroD500(fiscalStore);
            var registroD510 = new RegistroD510(fiscalStore);
            var registroD590 = new RegistroD590(fiscalStore);
            var registroD600 = new RegistroD600(fiscalStore);
            var registroD610 = new RegistroD610(fiscalStore);
            var registroD690 = new RegistroD690(fiscalStore);
            var registroD695 = new RegistroD695(fiscalStore);
            var registroD696 = new RegistroD696();
            var registroD697 = new RegistroD697();
            var registroD700 = new RegistroD700(fiscalStore);
            var registroD730 = new RegistroD730(fiscalStore);
            var registroD731 = new RegistroD731(fiscalStore);
            var registroD735 = new RegistroD735(fiscalStore);
            var registroD737 = new RegistroD737(fiscalStore);
            var registroD750 = new RegistroD750(fiscalStore);
            var registroD760 = new RegistroD760(fiscalStore);
            var registroD761 = new RegistroD761();

            // The order of these Add calls sets the order of the top-level groups under D001.
            registroD001.Registros.Add(registroD100);
            registroD001.Registros.Add(registroD300);
            registroD001.Registros.Add(registroD500);
            registroD001.Registros.Add(registroD600);
            registroD001.Registros.Add(registroD695);
            registroD001.Registros.Add(registroD700);
            registroD001.Registros.Add(registroD750);

            // D110, D120, D190 and D195 are movement children of D100. D197 is attached to D195
            // through the other append method.
            registroD100.AppendRegistroMovimentoFilho(registroD110);
            registroD100.AppendRegistroMovimentoFilho(registroD120);
            registroD100.AppendRegistroMovimentoFilho(registroD190);
            registroD100.AppendRegistroMovimentoFilho(registroD195);
            registroD195.AppendRegistroFilho(registroD197);

            registroD300.AppendRegistroMovimentoFilho(registroD301);
            registroD300.AppendRegistroMovimentoFilho(registroD310);

            registroD500.AppendRegistroMovimentoFilho(registroD510);
            registroD500.AppendRegistroMovimentoFilho(registroD590);

            registroD600.AppendRegistroMovimentoFilho(registroD610);
            registroD600.AppendRegistroMovimentoFilho(registroD690);

            registroD695.AppendRegistroMovimentoFilho(registroD696);
            registroD695.AppendRegistroMovimentoFilho(registroD697);

            // D730 and D735 are both under D700. D731 hangs under D730, and D737 hangs under D735
            // through AppendRegistroFilho.
            registroD700.AppendRegistroMovimentoFilho(registroD730);
            registroD730.AppendRegistroMovimentoFilho(registroD731);
            registroD700.AppendRegistroMovimentoFilho(registroD735);
            registroD735.AppendRegistroFilho(registroD737);

            // This is a three-level chain: D761 under D760, which is under D750.
            registroD750.AppendRegistroMovimentoFilho(registroD760);
            registroD760.AppendRegistroMovimentoFilho(registroD761);

            // The block holds only D001 and the closing D990. Every other D register is reached
            // through D001's hierarchy.
            blocoD.Registros.Add(registroD001);
            blocoD.Registros.Add(new RegistroD990(registroD001));
        }

        /// <summary>
        /// Block B is skipped entirely when the layout value is below 13. Otherwise the store's
        /// BlocoBDecretoDF setting chooses between the reduced form and the full form.
        /// </summary>
        private void AddBlocoB(IFiscalStore fiscalStore)
        {
            if ((int)fiscalStore.VersaoLayoutEnum < 13) return;

            // When the setting is true, the reduced builder runs and the return prevents the full
            // block from also being added.
            if (fiscalStore.SpedFiscalSetting.BlocoBDecretoDF)
            {
                AdicionarBlocoBDecretoDF(fiscalStore);
                return;
            }

            AdicionarBlocoB(fiscalStore);
        }

        /// <summary>
        /// Builds the full block B: B020 carrying B025, plus B420, B440, B460 and B470, all under
        /// RegistroB001.
        /// </summary>
        private void AdicionarBlocoB(IFiscalStore fiscalStore)
        {
            var blocoB = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroB001 = new RegistroB001(fiscalStore);

            // B001 is added to the block before its children are linked. This works because the
            // children are attached to the same object afterward.
            blocoB.Registros.Add(registroB001);

            var registroB020 = new RegistroB020(fiscalStore);
            var registroB025 = new RegistroB025(fiscalStore);
            var registroB420 = new RegistroB420(fiscalStore);
            var registroB440 = new RegistroB440(fiscalStore);
            var registroB460 = new RegistroB460(fiscalStore);
            var registroB470 = new RegistroB470(fiscalStore);

            registroB001.Registros.Add(registroB020);
            // B025 is attached as a movement child of B020, not as a direct child of B001.
            registroB020.AppendRegistroMovimentoFilho(registroB025);
            registroB001.Registros.Add(registroB420);
            registroB001.Registros.Add(registroB440);
            registroB001.Registros.Add(registroB460);
            registroB001.Registros.Add(registroB470);

            // B990 is added last and is given B001. It is constructed after all children are
            // linked.
            blocoB.Registros.Add(new RegistroB990(registroB001));
        }

        /// <summary>
        /// Builds the reduced block B, in which B001 holds only B470, closed by B990 built from
        /// B001.
        /// </summary>
        private void AdicionarBlocoBDecretoDF(IFiscalStore fiscalStore)
        {
            var blocoB = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroB001 = new RegistroB001(fiscalStore);

            blocoB.Registros.Add(registroB001);

            var registroB470 = new RegistroB470(fiscalStore);

            registroB001.Registros.Add(registroB470);

            blocoB.Registros.Add(new RegistroB990(registroB001));
        }

        /// <summary>
        /// Builds block C from about forty registers. Several links depend on store flags or on the
        /// layout value, so the same store settings decide which children the C100, C170 and C190
        /// registers carry.
        /// </summary>
        private void AddBlocoC(IFiscalStore fiscalStore)
        {
            var blocoC = AddBloco(new Sped.Bloco { Registros = new List<IRegistro>() });
            var registroC001 = new RegistroC001(fiscalStore);
            var registroC100 = new RegistroC100(fiscalStore);
            var registroC101 = new RegistroC101(fiscalStore);
            var registroC110 = new RegistroC110(fiscalStore);
            var registroC112 = new RegistroC112(fiscalStore);
            var registroC113 = new RegistroC113(fiscalStore);
            var registroC116 = new RegistroC116(fiscalStore);
            var registroC120 = new RegistroC120();
            // C141 is supplied through the constructor list of C140, while the other children of
            // C100 are attached below.
            var registroC140 = new RegistroC140(_fiscalStore, new List<IRegistroFilho> { new RegistroC141() });
            var registroC170 = new RegistroC170(fiscalStore);
            var registroC173 = new RegistroC173(fiscalStore);
            var registroC176 = new RegistroC176(fiscalStore);
            var registroC177 = new RegistroC177();
            var registroC180 = new RegistroC180(fiscalStore);
            var registroC185 = new RegistroC185(fiscalStore);
            var registroC190 = new RegistroC190();
            var registroC191 = new RegistroC191();
            var registroC195 = new RegistroC195(fiscalStore);
            var registroC197 = new RegistroC197(fiscalStore);
            var registroC300 = new RegistroC300(fiscalStore);
            var registroC310 = new RegistroC310(fiscalStore);
            var registroC320 = new RegistroC320(fiscalStore);
            var registroC321 = new RegistroC321(fiscalStore);
            var registroC350 = new RegistroC350(fiscalStore);
            var registroC370 = new RegistroC370(fiscalStore);
            var registroC390 = new RegistroC390(fiscalStore);
            var registroC400 = new RegistroC400(fiscalStore);
            var registroC405 = new RegistroC405(fiscalStore);
            var registroC410 = new RegistroC410(fiscalStore);
            var registroC420 = new RegistroC420(fiscalStore);
            var registroC460 = new RegistroC460(fiscalStore);
            var registroC465 = new RegistroC465(fiscalStore);
            var registroC470 = new RegistroC470(fiscalStore);
            var registroC490 = new RegistroC490(fiscalStore);
            var registroC500 = new RegistroC500(fiscalStore);
            var registroC590 = new RegistroC590(fiscalStore);
            var registroC800 = new RegistroC800(fiscalStore);
            var registroC850 = new RegistroC850();
            var registroC860 = new RegistroC860(fiscalStore);
            var registroC870 = new RegistroC870();
            var registroC890 = new RegistroC890();
            // These are the top-level C groups in output order. All other C registers hang beneath
            // one of them.
            registroC001.Registros.Add(registroC100);
            registroC001.Registros.Add(registroC300);
            registroC001.Registros.Add(registroC310);
            registroC001.Registros.Add(registroC320);
            registroC001.Registros.Add(registroC350);
            registroC001.Registros.Add(registroC390);
            registroC001.Registros.Add(registroC400);
            registroC001.Registros.Add(registroC500);
            registroC001.Registros.Add(registroC800);
            registroC001.Registros.Add(registroC860);
            // C112, C113 and C116 are attached under C110, which is itself a movement child of
            // C100.
            registroC100.AppendRegistroMovimentoFilho(registroC101);
            registroC100.AppendRegistroMovimentoFilho(registroC110);
            registroC110.AppendRegistroMovimentoFilho(registroC112);
            registroC110.AppendRegistroMovimentoFilho(registroC113);
            registroC110.AppendRegistroMovimentoFilho(registroC116);
            registroC100.AppendRegistroMovimentoFilho(registroC120);
            registroC100.AppendRegistroMovimentoFilho(registroC140);
            registroC100.AppendRegistroMovimentoFilho(registroC170);
            // RegistroC180C185 controls two links. C185 goes under C100 here, and C180 goes under
            // C170 further down. With the flag off, neither is linked, though both are
            // constructed.
            if (_fiscalStore.RegistroC180C185)
                registroC100.AppendRegistroMovimentoFilho(registroC185);
            // C173, C176 and C177 are each linked under C170 only when their own store flag is
            // true.
            if (_fiscalStore.GerarRegistro173)
                registroC170.AppendRegistroMovimentoFilho(registroC173);
            if (_fiscalStore.RegistroC176)
                registroC170.AppendRegistroMovimentoFilho(registroC176);
            if (_fiscalStore.RegistroC177)
                registroC170.AppendRegistroMovimentoFilho(registroC177);
            if (_fiscalStore.RegistroC180C185)
                registroC170.AppendRegistroMovimentoFilho(registroC180);
            registroC100.AppendRegistroMovimentoFilho(registroC190);
            // C191 is linked under C190 only when the layout value is 13 or more. For example, a
            // value of 12 leaves C190 without it.
            if ((int)_fiscalStore.VersaoLayoutEnum >= 13)
                registroC190.AppendRegistroMovimentoFilho(registroC191);
            registroC100.AppendRegistroMovimentoFilho(registroC195);
            // C197 uses AppendRegistroFilho rather than the movement variant. The C400 tree and
            // the C800 and C860 children use it as well.
            registroC195.AppendRegistroFilho(registroC197);
            registroC320.AppendRegistroMovimentoFilho(registroC321);
            registroC350.AppendRegistroMovimentoFilho(registroC370);
            // This builds a three-level tree. C405 sits under C400 and holds C410, C420, C460 and
            // C490, and C460 holds C465 and C470.
            registroC400.AppendRegistroFilho(registroC405);
            registroC405.AppendRegistroFilho(registroC410);
            registroC405.AppendRegistroFilho(registroC420);
            registroC405.AppendRegistroFilho(registroC460);
            registroC460.AppendRegistroFilho(registroC465);
            registroC460.AppendRegistroFilho(registroC470);
            registroC405.AppendRegistroFilho(registroC490);
            registroC500.AppendRegistroMovimentoFilho(registroC590);
            registroC800.AppendRegistroFilho(registroC850);
            registroC860.AppendRegistroFilho(registroC870);
            registroC860.AppendRegistroFilho(registroC890);

            // As in every builder, the opening register is added first, followed by the closing
            // C990, which is built from it.
            blocoC.Registros.Add(registroC001);
            blocoC.Registros.Add(new RegistroC990(registroC001));
        }
    }
}
