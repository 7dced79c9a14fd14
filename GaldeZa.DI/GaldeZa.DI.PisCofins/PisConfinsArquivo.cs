using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.PisCofins.Bloco1;
using GaldeZa.DI.PisCofins.Bloco9;
using GaldeZa.DI.PisCofins.BlocoC;
using GaldeZa.DI.PisCofins.BlocoD;
using GaldeZa.DI.PisCofins.Bloco0;
using GaldeZa.DI.PisCofins.BlocoF;
using GaldeZa.DI.PisCofins.BlocoI;
using GaldeZa.DI.PisCofins.BlocoM;

namespace GaldeZa.DI.PisCofins
{
    public class PisConfinsArquivo : Arquivo
    {
        private readonly IContribStore _parametro;

        public PisConfinsArquivo(IContribStore parametro)
            : base("SpedPisCofins", true)
        {
            // The null check runs before the store is kept, because every block constructor later
            // reads it.
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");
            }

            _parametro = parametro;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Loading must come before AddBlocos, because block constructors, such as F001 with
            // its regime checks, read the store.
            _parametro.LoadMoviment();
            AddBlocos(_parametro);
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        private void AddBlocos(IContribStore parametro)
        {
            AddBloco<Bloco0.Bloco0>(new Bloco0.Bloco0(parametro));

            if (!parametro.IsEscrituracaoConsolidada())
            {
                AddBloco<BlocoA.BlocoA>(new BlocoA.BlocoA(parametro));
                AddBloco<BlocoC.BlocoC>(new BlocoC.BlocoC(parametro));
                AddBloco<BlocoD.BlocoD>(new BlocoD.BlocoD(parametro));
            }

            AddBloco<BlocoF.BlocoF>(new BlocoF.BlocoF(parametro));
            
            if (parametro.DataInicio >= new DateTime(2014, 1, 1))
            {
                AddBloco<BlocoI.BlocoI>(new BlocoI.BlocoI(parametro));
            }

            AddBloco<BlocoM.BlocoM>(new BlocoM.BlocoM(parametro));

            if (parametro.ContribuicaoPrevidenciariaReceitaBruta)
            {
                AddBloco<BlocoP.BlocoP>(new BlocoP.BlocoP(parametro));
            }

            AddBloco<Bloco1.Bloco1>(new Bloco1.Bloco1(parametro));
            // Block 9 receives this file rather than the store and is added after every other
            // block.
            AddBloco<Bloco9.Bloco9>(new Bloco9.Bloco9(this));
        }
    }
}
