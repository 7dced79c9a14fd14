/*
 * Builds a Cat1799 text file from an ICat1799Store. The constructor assembles one block of
 * records, and all of them read from the same store. CreateFile then loads the movement data,
 * renders every record into a buffer and writes the result to disk. The store must be set before
 * the records are built, and LoadMoviment must run before rendering so the records see loaded
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.DI.Cat1799.Layout;

namespace GaldeZa.DI.Cat1799
{
    public class Cat1799Arquivo : Arquivo
    {
        #region Field
        private readonly ICat1799Store _parametro;       
        #endregion

        #region Constructor
        
        /// <summary>
        /// Construtor Default
        /// </summary>
        /// <param name="parametro"></param>
        public Cat1799Arquivo(ICat1799Store parametro)
            : base("Cat1799", true)
        {
            #region Validations and Load
            // Checked before AddBlocos, because every record built there receives this store.
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");
            }
            #endregion

            #region Configs
            _parametro = parametro;
            #endregion
            
            this.AddBlocos(_parametro);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Método que gera o arquivos final
        /// </summary>
        /// <param name="pPathForFile">Diretório onde o arquivo será gerado</param>
        /// <param name="pCnpj">Cnpj para compor o arquivo final</param>
        /// <returns>
        /// String com o diretório final do arquivo gerado
        /// </returns>
        public override string CreateFile(string pPathForFile, string pCnpj)
        {
            var content = new StringBuilderSped(new StringBuilder());
            // LoadMoviment must run before GetContent; rendering earlier would let the records
            // read the store before its movements are loaded.
            _parametro.LoadMoviment();
            GetContent(content);

            var finalPathForFile = GetFileName(pPathForFile, pCnpj);

            // Pipe separators produced by the shared builder are stripped so fields sit side by
            // side, and the text is written with ASCII encoding.
            File.WriteAllText(finalPathForFile, content.ToString().Replace("|",""), Encoding.ASCII);

            return finalPathForFile;
        }

        private void AddBlocos(ICat1799Store storeCat1799)
        {
            // Every record goes into this single block, and the order in which they are added is
            // the order they appear in the file.
            var bloco0 = this.AddBloco(new Bloco { Registros = new List<IRegistro>() });

            var registro01 = new Registro01(storeCat1799);
            var registro02 = new Registro02(storeCat1799);
            var registro03Mestre = new Registro03Mestre(storeCat1799);
            var registro03Analitico = new Registro03Analitico(storeCat1799);
            var registro03Produto = new Registro03Produto(storeCat1799);

            // The analytic and product records are never added to the block directly; they are
            // reached only as children of the 03 master record.
            registro03Mestre.RegistroFilhos = new List<IRegistroMovimentoFilho> { registro03Analitico, registro03Produto };

            var registro04 = new Registro04(storeCat1799);
            var registro05 = new Registro05(storeCat1799);
            // Record 06 receives the file object itself rather than the store.
            var registro06 = new Registro06(this);

            bloco0.Registros.Add(registro01);
            bloco0.Registros.Add(registro02);
            bloco0.Registros.Add(registro03Mestre);
            bloco0.Registros.Add(registro04);
            bloco0.Registros.Add(registro05);
            bloco0.Registros.Add(registro06);
        }
        #endregion
    }
}
