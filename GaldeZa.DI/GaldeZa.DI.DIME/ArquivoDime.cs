/*
 * Writes the DIME text file through the base Arquivo using one BlocoDime, and also creates the
 * analysis file. It returns both paths joined by ';'. The store's movement is loaded first so both
 * outputs read the same data.
 */
using System;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME
{
    public class ArquivoDime : Arquivo
    {
        private readonly IDimeStore _dimeStore;

        public ArquivoDime(IDimeStore dimeStore) : base("DIME", true)
        {
            _dimeStore = dimeStore;
            // The null check runs before AddBloco, so a null store never reaches BlocoDime.
            if (dimeStore == null) throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            AddBloco<BlocoDime>(new BlocoDime(dimeStore, this));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Loading must come before the analysis file and base generation, because both read
            // the store's movement.
            _dimeStore.LoadMovimento();

            var pathArquivoAnalise = GerarArquivo(pPath, _dimeStore.Entidade.ID);

            Ext = "txt";
            // The result is the base file path, then ';', then the analysis file path.
            return base.CreateFile(pPath, cnpjOrCpf)+";"+pathArquivoAnalise;
        }

        private string GerarArquivo(string folder, int entidadeId)
        {
            var arquivoAnalise = new ArquivoAnalise(_dimeStore);
            return arquivoAnalise.GerarArquivo(folder, entidadeId, _dimeStore);
        }

    }
}
