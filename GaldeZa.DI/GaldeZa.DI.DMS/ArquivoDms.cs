using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DMS
{
    /// <summary>
    ///     ArquivoDms.
    /// </summary>
    public class ArquivoDms : DmsEncoding
    {
        private readonly IStoreDms _parametro;

        /// <summary>
        /// Inicia uma nova instância do objeto <see cref="ArquivoDms"/>
        /// </summary>
        /// <param name="parametro">Classe com o objeto que será gerado o Conteúdo do Arquivo</param>
        public ArquivoDms(IStoreDms parametro) : base(string.Empty)
        {
            // The null check comes before BlocoDms is built, because the same store is handed on
            // to every record in the block.
            if (parametro == null) throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            _parametro = parametro;
            // The file holds a single block; passing this lets the block's closing RegistroF
            // reference the file itself.
            AddBloco(new BlocoDms(parametro, this));
        }

        /// <summary>
        /// Método que cria o arquivo
        /// </summary>
        /// <param name="pPath">Caminho onde deve ser criado o arquivo</param>
        /// <param name="ie">Inscrição estadual do estabelecimento</param>
        /// <returns>Caminho completo do arquivo criado</returns>
        public override string CreateFile(string pPath, string ie)
        {
            // Movement data is loaded on every call and before the base generates content, so the
            // records read it while the file is being written.
            _parametro.LoadMovimento();
            // The extension is set here rather than in the constructor, so the base names the file
            // with .SDF.
            Ext = "SDF";
            return base.CreateFile(pPath, ie);
        }
    }
}
