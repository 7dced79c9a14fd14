/*
 * Assembles the DIMP file from the loaded data. CreateFile first adds block 0, block 1 and block 9
 * in that order, then hands over to the base CreateFile to write them. Block 1 is built here as a
 * tree: 1001 owns 1100, 1200, 1500 and 1600, with the nested children below 1100 and 1200,
 * followed by the 1990 closing. Block 9 receives this file object so that its counts can read all
 * blocks at write time.
 */
using GaldeZa.DI.DIMP.Arquivo.Bloco0;
using GaldeZa.DI.DIMP.Arquivo.Bloco1;
using GaldeZa.DI.DIMP.Arquivo.Bloco9;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using System.Collections.Generic;

namespace GaldeZa.DI.DIMP.Arquivo
{
    public class DIMPArquivo : Sped.Arquivo
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;

        public DIMPArquivo(IDIMPCargaDeDados dimpCargaDeDados) : base("DIMP", true)
        {
            _dimpCargaDeDados = dimpCargaDeDados;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Blocks are added on each call, so a second call on the same instance adds a second
            // full set of blocks before writing.
            this.AdicionarBlocos();

            return base.CreateFile(pPath, cnpjOrCpf);
        }

        private void AdicionarBlocos()
        {
            this.AddBloco(new Bloco0.Bloco0(_dimpCargaDeDados));
            AdicionarBloco1();
            // Added last. It keeps a reference to this file and walks Blocos only when written,
            // and by then blocks 0, 1 and 9 are all present.
            this.AddBloco(new Bloco9.Bloco9(this));
        }

        private void AdicionarBloco1()
        {
            var bloco = this.AddBloco(new Bloco { Registros = new List<IRegistro>() });


            var registro1001 = new Registro1001(_dimpCargaDeDados);

            var registro1100 = new Registro1100(_dimpCargaDeDados,
                                                new List<IRegistroFilho>() {
                                                    new Registro1110(
                                                        _dimpCargaDeDados,
                                                        new List<IRegistroFilho>() {
                                                            new Registro1115(
                                                                _dimpCargaDeDados,
                                                                new List<IRegistroFilho>() {
                                                                    new Registro1120(_dimpCargaDeDados)
                                                                })
                                                        })
                                                    });

            var registro1200 = new Registro1200(_dimpCargaDeDados,
                                                new List<IRegistroFilho>() {
                                                    new Registro1220(_dimpCargaDeDados)
                                    });

            var registro1500 = new Registro1500(_dimpCargaDeDados);
            var registro1600 = new Registro1600(_dimpCargaDeDados);

            registro1001.Registros.Add(registro1100);
            registro1001.Registros.Add(registro1200);
            registro1001.Registros.Add(registro1500);
            registro1001.Registros.Add(registro1600);

            bloco.Registros.Add(registro1001);
            // The 1990 register is given the 1001 register it closes and sits after it in the
            // block.
            bloco.Registros.Add(new Registro1990(registro1001));
        }
    }
}
