/*
 * Builds the Block C record tree for the PIS/COFINS file when the object is constructed, and
 * writes the block's opening line when appended. The constructor makes a single C010 child. That
 * child gets one list of per-establishment record builders, picked by the store's generation
 * flags, and every builder shares the same store. Append writes nothing at all for a financial
 * entity. Otherwise it writes the movement indicator, and it hands off to the child records only
 * when some movement has a Block C model.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroC001(IContribStore storeContrib) : base("C001")
        {
            _storeContrib = storeContrib;

            // This call must follow the field assignment, because every builder passes
            // _storeContrib on to the records it creates.
            AddRegistroC010();
        }

        private void AddRegistroC010()
        {
            // The position of each builder in this list sets its output order for every
            // establishment, because C010 appends the list in sequence. The C100 flag is checked
            // twice so that C400 comes after C380 and C395 instead of next to C100. The C180 flag
            // is likewise checked twice so that C490 comes after C400.
            var blocoCFilhos = new List<IRegistroEstabelecimento>();

            if (_storeContrib.IsGenerateC100_C170_C400())
                blocoCFilhos.Add(GetRegistroC100());

            if (_storeContrib.IsGenerateC180_C190_C490())
            {
                blocoCFilhos.Add(GetRegistroC180());
                blocoCFilhos.Add(GetRegistroC190());
            }

            blocoCFilhos.Add(GetRegistroC380());
            blocoCFilhos.Add(GetRegistroC395());

            if (_storeContrib.IsGenerateC100_C170_C400())
                blocoCFilhos.Add(GetRegistroC400());

            if (_storeContrib.IsGenerateC180_C190_C490())
                blocoCFilhos.Add(GetRegistroC490());

            blocoCFilhos.Add(GetRegistroC500());

            blocoCFilhos.Add(GetRegistroC600());

            blocoCFilhos.Add(GetRegistroC860());

            AddRecord(new RegistroC010(_storeContrib, blocoCFilhos));
        }

        private IRegistroEstabelecimento GetRegistroC860()
        {
            var c860Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC870(_storeContrib)
            };

            var c860 = new RegistroC860(_storeContrib, c860Filhos);
            return c860;
        }

        private IRegistroEstabelecimento GetRegistroC600()
        {
            var c600Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC601(),
                new RegistroC605(),
                new RegistroC609(),
            };

            var c600 = new RegistroC600(_storeContrib, c600Filhos);
            return c600;
        }

        private IRegistroEstabelecimento GetRegistroC500()
        {
            var c500Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC501(),
                new RegistroC505(),
                new RegistroC509(),
            };

            var c500 = new RegistroC500(_storeContrib, c500Filhos);
            return c500;
        }

        private IRegistroEstabelecimento GetRegistroC490()
        {
            var c490Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC491(),
                new RegistroC495(),
                new RegistroC499(),
            };

            var c490 = new RegistroC490(_storeContrib, c490Filhos);
            return c490;
        }

        /// <summary>
        /// Two levels of nesting are built here. C481 and C485 are children of C405, and that C405
        /// together with C489 forms the children of C400.
        /// </summary>
        private IRegistroEstabelecimento GetRegistroC400()
        {
            var c400Filhos = new List<IRegistroReducaoZ>()
            {
                new RegistroC481(_storeContrib),
                new RegistroC485(_storeContrib),
            };

            var c405 = new RegistroC405(_storeContrib, c400Filhos);

            var c405Filhos = new List<IRegistroEquipamentoEcf>()
            {
                c405,
                new RegistroC489(_storeContrib),
            };

            var c400 = new RegistroC400(_storeContrib, c405Filhos);
            return c400;
        }

        private IRegistroEstabelecimento GetRegistroC395()
        {
            var c395Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC396()
            };

            var c395 = new RegistroC395(_storeContrib, c395Filhos);
            return c395;
        }


        private IRegistroEstabelecimento GetRegistroC100()
        {
            var c100Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC110(),
                new RegistroC111(_storeContrib),
                new RegistroC120(),
                new RegistroC170(_storeContrib),
                new RegistroC175(),
            };

            var c100 = new RegistroC100(_storeContrib, c100Filhos);
            return c100;
        }

        private IRegistroEstabelecimento GetRegistroC190()
        {
            var c190Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC191(),
                new RegistroC195(),
                new RegistroC198(_storeContrib),
                new RegistroC199(),
            };

            var c190 = new RegistroC190(_storeContrib, c190Filhos);
            return c190;
        }

        private IRegistroEstabelecimento GetRegistroC380()
        {
            var C380Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC381(),
                new RegistroC385(),
            };

            RegistroC380 C380 = new RegistroC380(_storeContrib, C380Filhos);
            return C380;
        }

        private IRegistroEstabelecimento GetRegistroC180()
        {
            var c180Filhos = new List<IRegistroMovimentoFilho>()
            {
                new RegistroC181(),
                new RegistroC185(),
                new RegistroC188(_storeContrib),
            };

            var c180 = new RegistroC180(_storeContrib, c180Filhos);
            return c180;
        }

        /// <summary>
        /// chaveRegistroSuperior is not read here. The opening record is written once for the whole
        /// file, not once per establishment.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A financial entity gets no output from this block, not even the opening line with
            // its indicator.
            if (_storeContrib.IsFinanceira())
                return;

            // This is true when at least one movement's model is in BlocoC.ModelosBlocoC. C010
            // uses the same filter to choose establishments.
            var possuiMovimentos = _storeContrib
                                        .Movimentos
                                        .SomenteModelos(BlocoC.ModelosBlocoC)
                                        .IsEmpty() == false;

            // The indicator is inverted relative to possuiMovimentos. When no Block C movements
            // exist, it writes 1 and then stops. When they exist, it writes 0 and goes on to the
            // children.
            AppendLineIndicadorMovimento(stringBuilder, (short)(!possuiMovimentos ? 1 : 0));

            if (!possuiMovimentos)
                return;

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
