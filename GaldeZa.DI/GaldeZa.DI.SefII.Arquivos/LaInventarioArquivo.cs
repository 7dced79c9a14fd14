/*
 * Assembles the record tree of a SEF II inventory file from an IStoreSef, following the same steps
 * as the ICMS file. CreateFile loads the store's movement, builds blocks 0, H and 9 through
 * AddBloco, then lets the Arquivo base write them. Block 0 differs by adding 0200 together with
 * its item children. Block H takes the place of blocks G and 8. Block 9 is built last and receives
 * the file object itself.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SefII.Bloco0;
using GaldeZa.DI.SefII.BlocoH;
using GaldeZa.DI.SefII.Bloco9;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Arquivos {
    public class LaInventarioArquivo : Arquivo {
        readonly IStoreSef _store;

        /// <summary>
        /// A null store is rejected here, so the store passed into every record constructor below
        /// is never null.
        /// </summary>
        public LaInventarioArquivo(IStoreSef store) : base("SEFII", true) {
            if (store == null) {
                throw new ArgumentNullException("store", "Parâmetro não pode ser nulo");
            }
            _store = store;
        }

        /// <summary>
        /// LoadMoviment must come before AddBlocos so the records are built on a loaded store.
        /// base.CreateFile then writes what was added.
        /// </summary>
        public override string CreateFile(string pPath, string cnpjOrCpf) {
            _store.LoadMoviment();
            AddBlocos(_store);
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        void AddBlocos(IStoreSef storesef) {
            AddRecordsForLaInventario(storesef);

        }

        void AddRecordsForLaInventario(IStoreSef storesef) {
            var bloco0 = AddBloco(new Bloco { Registros = new List<IRegistro>() });

            var registro0000 = new Registro0000(storesef);
            var registro0001 = new Registro0001();
            var registro0005 = new Registro0005(storesef);
            var registro0025 = new Registro0025(storesef);
            var registro0030 = new Registro0030(storesef);
            var registro0100 = new Registro0100(storesef);
            var registro0150 = new Registro0150(storesef);
            var registro0200 = new Registro0200(storesef);
            var registro0205 = new Registro0205(storesef);
            var registro0210 = new Registro0210(storesef);
            var registro0400 = new Registro0400(storesef);
            var registro0450 = new Registro0450(storesef);
            var registro0455 = new Registro0455();
            var registro0460 = new Registro0460(storesef);
            var registro0465 = new Registro0465(storesef);
            var registro0470 = new Registro0470(storesef);

            registro0000.Registros.Add(registro0001);
            registro0000.Registros.Add(new Registro0990(registro0000)); // registro0990

            registro0001.Registros.Add(registro0005);
            registro0001.Registros.Add(registro0025);
            registro0001.Registros.Add(registro0030);
            registro0001.Registros.Add(registro0100);
            registro0001.Registros.Add(registro0150);
            registro0001.Registros.Add(registro0200);
            registro0001.Registros.Add(registro0400);
            registro0001.Registros.Add(registro0450);

            // Records 0205 and 0210 hang under 0200 through AddRecordItem instead of sitting in
            // 0001's list. Likewise, 0455 hangs under 0450 through AddRecordNorma.
            registro0200.AddRecordItem(registro0205);
            registro0200.AddRecordItem(registro0210);
            registro0450.AddRecordNorma(registro0455);


            bloco0.Registros.Add(registro0000);

            AddBlocoH(storesef);
            AddBloco9();
        }

        /// <summary>
        /// Block H has one root, H001, whose only child H020 is attached with AppendRegistroFilho.
        /// H030 to H060 go under H020 with AppendRegistroInventarioFilho, in that order. H990 is
        /// given H001 and follows it in the block.
        /// </summary>
        void AddBlocoH(IStoreSef storesef) {
            var hBloco = AddBloco(new Bloco { Registros = new List<IRegistro>() });
            var registroH001 = new RegistroH001();

            var registroH020 = new RegistroH020(storesef);
            var registroH030 = new RegistroH030(storesef);
            var registroH040 = new RegistroH040();
            var registroH050 = new RegistroH050(storesef);
            var registroH060 = new RegistroH060();


            registroH001.AppendRegistroFilho(registroH020);

            registroH020.AppendRegistroInventarioFilho(registroH030);
            registroH020.AppendRegistroInventarioFilho(registroH040);
            registroH020.AppendRegistroInventarioFilho(registroH050);
            registroH020.AppendRegistroInventarioFilho(registroH060);

            hBloco.Registros.Add(registroH001);
            hBloco.Registros.Add(new RegistroH990(registroH001)); // registroH990

        }

        void AddBloco9() {
            var bloco9 = AddBloco(new Bloco { Registros = new List<IRegistro>() });
            var registro9001 = new Registro9001(new Registro9900(this));

            var registro9990 = new Registro9990(registro9001);

            var registro9999 = new Registro9999(this);

            // Replaces the initializer's list with the fixed order 9001, 9990, 9999, on the block
            // that AddBloco returned.
            bloco9.Registros = new List<IRegistro> { registro9001, registro9990, registro9999 };

        }
    }

}
