/*
 * Builds the opening record of block 1 and the whole tree of block 1 records under it, then writes
 * that block. The constructor creates each child record (1010 through 1900) in a fixed sequence,
 * and most of them receive the same IContribStore instance. Several children carry their own child
 * records, such as 1010 with 1011, 1500 with 1501 and then 1502, and 1600 with 1610 and 1620.
 * Append reads the store to decide whether the block has any movement, writes the movement
 * indicator line, and, only when there is movement, passes writing on to every entry in Registros.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Activation;
using GaldeZa.DI.EFDContribuicoes.Bloco1.Reg1600;
using GaldeZa.DI.EFDContribuicoes.Bloco1.Reg1700;
using GaldeZa.DI.EFDContribuicoes.Bloco1.Reg1800;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1001 : RegistroAbertura
    {
        /// <summary>
        /// Shared store passed to the child records built here; Append also reads it to decide the
        /// movement indicator.
        /// </summary>
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// The sequence of AddRegistro calls here is the sequence in which the children are
        /// registered, so reordering them changes how block 1 is assembled.
        /// </summary>
        public Registro1001(IContribStore storeContrib) : base("1001")
        {
            _storeContrib = storeContrib;

            AddRegistro1010();
            AddRegistro1020();

            AddRegistro1050();

            AddRegistro1100();
            AddRegistro1200();
            AddRegistro1300();

            AddRegistro1500();
            AddRegistro1600();
            AddRegistro1700();
            AddRegistro1800();
            AddRegistro1900();


        }

        private void AddRegistro1900()
        {
            // Record 1900 is added only for consolidated bookkeeping; otherwise no 1900 child
            // exists at all, not even an empty one.
            if (_storeContrib.IsEscrituracaoConsolidada())
            {
                AddRecord(new Registro1900(_storeContrib));
            }
        }

        private void AddRegistro1800()
        {
            var registros = new List<IRegistro>()
            {
                GetRegistro1809()
            };

            // Record 1800 gets only the store; no Registros list is assigned to it here.
            AddRecord(new Registro1800(_storeContrib));
        }


        private void AddRegistro1700()
        {
            AddRecord(new Registro1700(_storeContrib));
        }

        private void AddRegistro1600()
        {
            // Record 1600 is built without the store, and its children 1610 and 1620 are attached
            // through the Registros initializer.
            var registro1610 = GetRegistro1610();
            var registro1620 = GetRegistro1620();

            var registros = new List<IRegistro>
            {
                registro1610,
                registro1620,
            };

            AddRecord(new Registro1600() { Registros = registros });
        }

        private void AddRegistro1500()
        {
            var Adicionar1501 = GetRegistro1501();


            var registros = new List<IRegistro>() { Adicionar1501 };

            // Record 1500 receives the store plus a single child 1501, which itself carries a
            // single 1502.
            AddRecord(new Registro1500(_storeContrib) { Registros = registros });


        }

        private void AddRegistro1300()
        {
            AddRecord(new Registro1300(_storeContrib));
        }

        private void AddRegistro1200()
        {
            var registros = new List<IRegistro>
            {
                GetRegistro1210(),
                GetRegistro1220()
            };

            // Unlike most siblings, 1200 receives no store; its children are 1210 and 1220 only.
            AddRecord(new Registro1200 { Registros = registros });

        }

        private void AddRegistro1100()
        {
            var registro1101 = GetRegistro1101();

            var registros = new List<IRegistroEstabelecimento>
            {
                registro1101
            };

            // Record 1100 takes its child as an establishment list holding one 1101.
            AddRecord(new Registro1100(_storeContrib, registros));

        }

        private void AddRegistro1010()
        {
            // Record 1010 is built with exactly one child, a 1011 that shares the same store.
            var registro1010 = new Registro1010(_storeContrib, new List<IRegistroFilho>() { new Registro1011(_storeContrib) });
            AddRecord(registro1010);
        }

        private void AddRegistro1020()
        {
            var registroEstabelecimento = new List<IRegistroEstabelecimento>();
            // The list passed to 1020 is empty, so 1020 copies no child records; its lines come
            // from the store's referenced processes.
            AddRecord(new Registro1020(_storeContrib, registroEstabelecimento));
        }

        private void AddRegistro1050()
        {
            var registroEstabelecimento = new List<IRegistroEstabelecimento>();

            AddRecord(new Registro1050(_storeContrib));
        }

        private IRegistroEstabelecimento GetRegistro1101()
        {
            var registro1102 = new Registro1102();

            // Record 1101 is given 1102 as its only movement child.
            return new Registro1101(new List<IRegistroMovimentoFilho>
            {
                registro1102
            });
        }


        private IRegistro GetRegistro1210()
        {
            return new Registro1210();
        }


        private IRegistro GetRegistro1220()
        {
            return new Registro1220();
        }

        private IRegistro GetRegistro1501()
        {
            var registro1502 = new Registro1502();

            return new Registro1501
            {
                Registros = new List<IRegistro>()
                {
                    registro1502
                }
            };
        }

        private IRegistro GetRegistro1610()
        {
            return new Registro1610();
        }

        private IRegistro GetRegistro1620()
        {
            return new Registro1620();
        }

        private IRegistro GetRegistro1809()
        {
            return new Registro1809();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // True only when at least one of the three consolidated sources has entries and the
            // bookkeeping is consolidated; for example, F550 entries with a non-consolidated
            // bookkeeping give false.
            var possuiMovimento =
                (
                    _storeContrib.MovimentoRegistro1900().Any() ||
                    _storeContrib.MovimentosF550PorLCM.Any() ||
                    _storeContrib.ConsolidacaoContabil.Any()
                ) &&
                _storeContrib.IsEscrituracaoConsolidada();

            // Any non-empty control collection, or the consolidated movement above, marks block 1
            // as having movement.
            var possuiMovimentoBloco1 =
                !_storeContrib.ControleCreditosCofins1500.IsEmpty() ||
                !_storeContrib.ControleCreditosPis1100.IsEmpty() ||
                !_storeContrib.PisCofins1300Records.IsEmpty() ||
                !_storeContrib.PisCofins1700Records.IsEmpty() ||
                !_storeContrib.Registros1800.IsEmpty() ||
                !_storeContrib.Registros1050.IsEmpty() ||
                possuiMovimento;

            // Referenced processes alone are enough to mark movement, even when every other source
            // is empty.
            if (!_storeContrib.ProcessoReferenciados.IsEmpty())
            {
                possuiMovimentoBloco1 = true;
            }

            // With no movement the indicator is written as 1 and the method returns, so no child
            // line is written; with movement it is 0 and the children follow.
            if (!possuiMovimentoBloco1)
            {
                AppendLineIndicadorMovimento(stringBuilder, 1);
                return;
            }
            else
            {
                AppendLineIndicadorMovimento(stringBuilder, 0);
            }


            // An empty key is passed because 1001 opens the block and has no parent key to hand
            // down.
            foreach (var item in Registros)
                item.Append(stringBuilder, Array.Empty<object>());
        }
    }
}
