/*
 * Builds the 1001 opening record of block 1 and, in its constructor, creates each child record
 * (1010 through 1900) from one shared contribution store, nesting establishment-level and
 * movement-level records where a record has them. Append decides from the store whether the block
 * has any data, writes the movement indicator line and then, only if data was found, lets every
 * registered child write itself.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// The store is assigned before the Add calls because each of them reads _storeContrib; the
        /// calls run in ascending record-type order.
        /// </summary>
        public Registro1001(IContribStore storeContrib) : base(registroTipo: "1001")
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
            // Record 1900 is created only for consolidated bookkeeping, which is the same
            // condition Append uses when counting 1900 data.
            if (_storeContrib.IsEscrituracaoConsolidada())
            {
                this.AddRecord<Registro1900>(new Registro1900(storeContrib: _storeContrib));
            }
        }
        private void AddRegistro1800()
        {
            // Each establishment-level record is built first by its Get method and handed to its
            // parent in a list; 1800 gets only 1809.
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>() { GetRegistro1809() };
            this.AddRecord<Registro1800>(new Registro1800(storeContrib: _storeContrib, registroEstabelecimentos));
        }
        private void AddRegistro1700()
        {
            this.AddRecord<Registro1700>(new Registro1700(storeContrib: _storeContrib));
        }
        private void AddRegistro1600()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>() { GetRegistro1610(), GetRegistro1620() };
            this.AddRecord<Registro1600>(new Registro1600(storeContrib: _storeContrib, registroEstabelecimentos));
        }
        private void AddRegistro1500()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>() { GetRegistro1501() };
            this.AddRecord<Registro1500>(new Registro1500(storeContrib: _storeContrib, registroEstabelecimentos));
        }

        private void AddRegistro1300()
        {
            this.AddRecord<Registro1300>(new Registro1300(storeContrib: _storeContrib));
        }
        private void AddRegistro1200()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>() { GetRegistro1210(), GetRegistro1220() };
            this.AddRecord<Registro1200>(new Registro1200(storeContrib: _storeContrib, registroEstabelecimentos));
        }
        private void AddRegistro1100()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>() { GetRegistro1101() };
            this.AddRecord<Registro1100>(new Registro1100(storeContrib: _storeContrib, registroEstabelecimentos));
        }
        private void AddRegistro1010()
        {
            //1.1.	Processos Referenciados
            var registro1011 = new Registro1011(_storeContrib);
            // Registro1011 is the only child of 1010, so 1010 passes each grouped process to it.
            var registroFilho = new List<IRegistroFilho>() { registro1011 };
            var registro1010 = new Registro1010(storeContrib: _storeContrib, registroFilho);
            this.AddRecord<Registro1010>(registro1010);
        }
        private void AddRegistro1020()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>();
            // An empty list is passed, so 1020 is created with no establishment records beneath
            // it.
            this.AddRecord<Registro1020>(new Registro1020(storeContrib: _storeContrib, registroEstabelecimentos));
        }
        private void AddRegistro1050()
        {
            //O Ajuste é definido pelo Estado
            var registroEstabelecimentos = new List<IRegistroEstabelecimento>();
            this.AddRecord<Registro1050>(new Registro1050(storeContrib: _storeContrib));
        }

        private IRegistroEstabelecimento GetRegistro1101()
        {
            //O NFF não é implementado no Obberel.INV
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { new Registro1102() };
            // 1101 gets a single 1102 child, which is built without the store.
            return new Registro1101(storeContrib: _storeContrib, registroMovimentoFilho);
        }
        private IRegistroEstabelecimento GetRegistro1210()
        {
            // 1210 and 1220, like 1610, 1620 and 1809, receive empty movement lists and so carry
            // no movement children.
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() {  };
            return new Registro1210(storeContrib: _storeContrib, registroMovimentoFilho);
        }
        private IRegistroEstabelecimento GetRegistro1220()
        {
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { };
            return new Registro1220(storeContrib: _storeContrib, registroMovimentoFilho);
        }
        private IRegistroEstabelecimento GetRegistro1501()
        {
            //O NFF não é implementado no Obberel.INV
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { new Registro1502() };
            return new Registro1501(storeContrib: _storeContrib, registroMovimentoFilho);
        }

        private IRegistroEstabelecimento GetRegistro1610()
        {
            //O NFF não é implementado no Obberel.INV
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { };
            return new Registro1610(storeContrib: _storeContrib, registroMovimentoFilho);
        }
        private IRegistroEstabelecimento GetRegistro1620()
        {
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { };
            return new Registro1620(storeContrib: _storeContrib, registroMovimentoFilho);
        }
        private IRegistroEstabelecimento GetRegistro1809()
        {
            //O NFF não é implementado no Obberel.INV
            var registroMovimentoFilho = new List<IRegistroMovimentoFilho>() { };
            return new Registro1809(storeContrib: _storeContrib, registroMovimentoFilho);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // 1900 data counts only when there are 1900 movements and the bookkeeping is
            // consolidated; movements without consolidation are ignored.
            var bTemMovimentoPisCofins1900 = _storeContrib.MovimentoRegistro1900().Any() && _storeContrib.IsEscrituracaoConsolidada();

            // Movement is found from the 1100, 1300, 1500 and 1700 store collections plus the 1900
            // check; for example, a store with only 1300 records sets the flag. Records 1020,
            // 1050, 1200, 1600 and 1800 do not affect it, so their output depends on one of these
            // sources being present.
            bool bTemMovimento = !_storeContrib.ControleCreditosCofins1500.IsEmpty() ||
                                 !_storeContrib.ControleCreditosPis1100.IsEmpty() ||
                                 !_storeContrib.PisCofins1300Records.IsEmpty() ||
                                 !_storeContrib.PisCofins1700Records.IsEmpty() ||
                                 bTemMovimentoPisCofins1900;

            // Referenced processes, which feed 1010 and 1011, also count as movement.
            if (!_storeContrib.ProcessoReferenciados.IsEmpty())
            {
                bTemMovimento = true;
            }

            // The indicator is written before any child: 0 when data exists, 1 when the block is
            // empty.
            AppendLineIndicadorMovimento(stringBuilder: stringBuilder, (bTemMovimento) ? (short)0 : (short)1);

            // With no movement the block ends after the indicator line and no child record is
            // written.
            if (!bTemMovimento)
            {
                return;
            }

            foreach (var registro in Registros)
            {
                // Children are appended with no parent key, in the order they are held in
                // Registros.
                registro.Append(stringBuilder);
            }
        }
    }
}
