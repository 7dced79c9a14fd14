/*
 * Assembles the record tree of a SEF II ICMS file from an IStoreSef and hands the writing to the
 * Arquivo base. CreateFile first asks the store to load its movement. It then builds blocks 0, G,
 * 8 and 9, in that order, through AddBloco. Each block holds one opening record, whose children
 * are wired either by Registros.Add or by the Append...Filho methods. Block 9 is built last and
 * receives the file object itself, after the other blocks are already added. The same store
 * instance is passed to every record constructor that takes one.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SefII.Bloco0;
using GaldeZa.DI.SefII.Bloco9;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.Bloco8;
using GaldeZa.DI.SefII.BlocoG;
using GaldeZa.DI.SefII;

namespace GaldeZa.DI.SefII.Arquivos {
    /// <summary>
    /// The store kept here is the single instance shared by every record this class constructs with
    /// it.
    /// </summary>
    public class LaGiaIcmsArquivo : Arquivo {
        readonly IStoreSef _store;
        
        /// <summary>
        /// Throws ArgumentNullException on a null store before any block exists. The base receives
        /// "SEFII" and true, and their meaning lies in Arquivo.
        /// </summary>
        public LaGiaIcmsArquivo(IStoreSef store) : base("SEFII", true) {
            if (store == null) {
                throw new ArgumentNullException("store", "Parâmetro não pode ser nulo");
            }
            _store = store;

        }

        /// <summary>
        /// Order matters here. LoadMoviment runs before AddBlocos, so each record is built on a
        /// store whose movement is already loaded. The blocks must also be in place before
        /// base.CreateFile writes the file for pPath and cnpjOrCpf. Each call builds its blocks
        /// again through AddBloco.
        /// </summary>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            _store.LoadMoviment();
            AddBlocos(_store);
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        void AddBlocos(IStoreSef storesef) {
  
            AddRecordsForLaIcms(storesef);

        }


        /// <summary>
        /// Builds block 0 and then calls AddBlocoG, AddBloco8 and AddBloco9, which fixes the block
        /// order as 0, G, 8, 9. Block 0 holds a single root, 0000. Record 0001 sits under it, and
        /// the records from 0005 to 0450 are children of 0001 in the order they are added.
        /// </summary>
        void AddRecordsForLaIcms(IStoreSef storesef) {
            var bloco0 = AddBloco(new Bloco { Registros = new List<IRegistro>() });

            var registro0000 = new Registro0000(storesef);
            var registro0001 = new Registro0001();
            var registro0005 = new Registro0005(storesef);
            var registro0025 = new Registro0025(storesef);
            var registro0030 = new Registro0030(storesef);
            var registro0100 = new Registro0100(storesef);
            var registro0150 = new Registro0150(storesef);
            var registro0400 = new Registro0400(storesef);
            var registro0450 = new Registro0450(storesef);
            var registro0455 = new Registro0455();
            var registro0460 = new Registro0460(storesef);
            var registro0465 = new Registro0465(storesef);
            var registro0470 = new Registro0470(storesef);

            registro0000.Registros.Add(registro0001);
            // Registro0990 is given the 0000 record it closes. It is added after 0001, so it
            // follows the whole 0001 subtree when 0000 appends its children.
            registro0000.Registros.Add(new Registro0990(registro0000)); // registro0990

            registro0001.Registros.Add(registro0005);
            registro0001.Registros.Add(registro0025);
            registro0001.Registros.Add(registro0030);
            registro0001.Registros.Add(registro0100);
            registro0001.Registros.Add(registro0150);
            registro0001.Registros.Add(registro0400);
            registro0001.Registros.Add(registro0450);

            // Record 0455 does not go into 0001's list. It hangs under 0450 through
            // AddRecordNorma.
            registro0450.AddRecordNorma(registro0455);
   
            bloco0.Registros.Add(registro0000);


            AddBlocoG(storesef);
            AddBloco8(storesef);
            AddBloco9();
        }

        /// <summary>
        /// Block 8 is one 8001 record followed by the closing 8990. Record 8001 holds five group
        /// records: 8020, 8100, 8160, 8300 and 8500. Each of these receives its own children
        /// through AppendRegistroMovimentoFilho rather than through Registros.
        /// </summary>
        void AddBloco8(IStoreSef storesef) {
            var bloco8 = AddBloco(new Bloco { Registros = new List<IRegistro>() });
            var registro8001 = new Registro8001();
            var registro8020 = new Registro8020(storesef);
            var registro8030 = new Registro8030(storesef);
            var registro8040 = new Registro8040();
            var registro8050 = new Registro8050();


            var registro8100 = new Registro8100(storesef);
            var registro8110 = new Registro8110();


            var Registro8160 = new Registro8160(storesef);
            var Registro8165 = new Registro8165(storesef);
            var Registro8170 = new Registro8170();
            var Registro8175 = new Registro8175();
            var Registro8180 = new Registro8180();

            var registro8300 = new Registro8300(storesef);
            var registro8310 = new Registro8310();

            var registro8500 = new Registro8500(storesef);
            var registro8505 = new Registro8505();
            var registro8510 = new Registro8510();
            var registro8515 = new Registro8515();
            var registro8525 = new Registro8525(storesef);
            var registro8530 = new Registro8530(storesef);
            var registro8535 = new Registro8535(storesef);
            var registro8540 = new Registro8540();
            var registro8545 = new Registro8545();
            var registro8550 = new Registro8550();
            var registro8555 = new Registro8555();
            var registro8560 = new Registro8560(storesef);
            var registro8565 = new Registro8565(storesef);
            var registro8570 = new Registro8570();
            var registro8580 = new Registro8580();
            var registro8585 = new Registro8585();
            var registro8590 = new Registro8590();

            // The order of these Add calls is the order in which the groups sit under 8001.
            registro8001.Registros.Add(registro8020);
            registro8001.Registros.Add(registro8100);
            registro8001.Registros.Add(Registro8160);
            registro8001.Registros.Add(registro8300);
            registro8001.Registros.Add(registro8500);


            registro8020.AppendRegistroMovimentoFilho(registro8030);
            registro8020.AppendRegistroMovimentoFilho(registro8040);
            registro8020.AppendRegistroMovimentoFilho(registro8050);

      
            registro8100.AppendRegistroMovimentoFilho(registro8110);


            Registro8160.AppendRegistroMovimentoFilho(Registro8165);
            Registro8160.AppendRegistroMovimentoFilho(Registro8170);
            Registro8160.AppendRegistroMovimentoFilho(Registro8175);
            Registro8160.AppendRegistroMovimentoFilho(Registro8180);

            registro8300.AppendRegistroMovimentoFilho(registro8310);

            // Record 8500 carries the largest set, sixteen children from 8505 to 8590, attached in
            // ascending code order.
            registro8500.AppendRegistroMovimentoFilho(registro8505);
            registro8500.AppendRegistroMovimentoFilho(registro8510);
            registro8500.AppendRegistroMovimentoFilho(registro8515);
            registro8500.AppendRegistroMovimentoFilho(registro8525);
            registro8500.AppendRegistroMovimentoFilho(registro8530);
            registro8500.AppendRegistroMovimentoFilho(registro8535);
            registro8500.AppendRegistroMovimentoFilho(registro8540);
            registro8500.AppendRegistroMovimentoFilho(registro8545);
            registro8500.AppendRegistroMovimentoFilho(registro8550);
            registro8500.AppendRegistroMovimentoFilho(registro8555);
            registro8500.AppendRegistroMovimentoFilho(registro8560);
            registro8500.AppendRegistroMovimentoFilho(registro8565);
            registro8500.AppendRegistroMovimentoFilho(registro8570);
            registro8500.AppendRegistroMovimentoFilho(registro8580);
            registro8500.AppendRegistroMovimentoFilho(registro8585);
            registro8500.AppendRegistroMovimentoFilho(registro8590);


            bloco8.Registros.Add(registro8001);
            // Record 8990 is built from 8001 and placed after it in the block.
            bloco8.Registros.Add(new Registro8990(registro8001)); // registro8990
        }

        /// <summary>
        /// Block G has the same shape as block 8. G001 holds only G020, which takes G025 through
        /// G460 as movement children in the order listed. G990 closes the block and holds a
        /// reference to G001.
        /// </summary>
        void AddBlocoG(IStoreSef storesef) {
            var blocoG = AddBloco(new Bloco { Registros = new List<IRegistro>() });
            var registroG001 = new RegistroG001();
            var registroG020 = new RegistroG020(storesef);
            var registroG025 = new RegistroG025(storesef);
            var registroG030 = new RegistroG030(storesef);
            var registroG050 = new RegistroG050(storesef);
            var registroG400 = new RegistroG400(storesef);
            var registroG410 = new RegistroG410(storesef);
            var registroG420 = new RegistroG420(storesef);
            var registroG430 = new RegistroG430(storesef);
            var registroG440 = new RegistroG440(storesef);
            var registroG450 = new RegistroG450(storesef);
            var registroG460 = new RegistroG460(storesef);

            registroG001.Registros.Add(registroG020);

            registroG020.AppendRegistroMovimentoFilho(registroG025);
            registroG020.AppendRegistroMovimentoFilho(registroG030);
            registroG020.AppendRegistroMovimentoFilho(registroG050);
            registroG020.AppendRegistroMovimentoFilho(registroG400);
            registroG020.AppendRegistroMovimentoFilho(registroG410);
            registroG020.AppendRegistroMovimentoFilho(registroG420);
            registroG020.AppendRegistroMovimentoFilho(registroG430);
            registroG020.AppendRegistroMovimentoFilho(registroG440);
            registroG020.AppendRegistroMovimentoFilho(registroG450);
            registroG020.AppendRegistroMovimentoFilho(registroG460);



            blocoG.Registros.Add(registroG001);
            blocoG.Registros.Add(new RegistroG990(registroG001)); // registroG990

        }


        /// <summary>
        /// Block 9 is built last. Records 9900 and 9999 are given this file object rather than a
        /// store, and by this point blocks 0, G and 8 are already registered.
        /// </summary>
        void AddBloco9() {
            var bloco9 = AddBloco(new Bloco { Registros = new List<IRegistro>() });
            var registro9001 = new Registro9001(new Registro9900(this));

            var registro9990 = new Registro9990(registro9001);

            var registro9999 =  new Registro9999(this);
              
            // The list set in the initializer above is replaced here, on the block that AddBloco
            // returned, with the fixed order 9001, 9990, 9999. Record 9900 sits inside 9001, and
            // 9990 wraps 9001.
            bloco9.Registros = new List<IRegistro> { registro9001, registro9990, registro9999 };

        }
    }

}
