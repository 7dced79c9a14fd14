/*
 * Builds an FCI text file from an IStoreFci source. CreateFile assembles blocks 0, 5 and 9 of
 * registers, renders them through a StringBuilderSped and writes the text to disk. Blocks 0 and 5
 * each hold an opening register with child registers, including a closing register that receives
 * the register it closes. Block 9 is built last, and its registers receive the file itself. Every
 * register in every block, children included, is marked to omit its line delimiter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GaldeZa.DI.FCI.Bloco0;
using GaldeZa.DI.FCI.Bloco5;
using GaldeZa.DI.FCI.Bloco9;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.FCI

{
    public class FciArquivo : Arquivo

    {
        #region Properties

        

        #endregion

        #region Attributes

        

        #endregion

        #region Constructors

        /// <summary>
        /// Rejects a null store up front, because AddBloco0 and AddBloco5 read it later when
        /// CreateFile runs.
        /// </summary>
        public FciArquivo(IStoreFci parametro) : base("FCI", true)

        {
            if (parametro == null)
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");

            _parametro = parametro;
        }

        

        #endregion

        #region Methods

        /// <summary>
        /// Blocks are added on each call, before GetContent renders them. The text is written with
        /// Encoding.UTF8, which makes File.WriteAllText emit a byte order mark. Returns the path
        /// that GetFileName builds from pPathForFile and pCnpj.
        /// </summary>
        public override string CreateFile(string pPathForFile, string pCnpj)

        {
            AddBlocos(_parametro);
            var sb = new StringBuilderSped(new StringBuilder());
            this.GetContent(sb);
            var fileName = this.GetFileName(pPathForFile, pCnpj);
            File.WriteAllText(fileName, sb.ToString(), System.Text.Encoding.UTF8);
            return fileName;
        }

        #region Bloco Providers

        private readonly IStoreFci _parametro;

        /// <summary>
        /// Order matters here. Block 9 comes after blocks 0 and 5 because its registers are given
        /// the whole file.
        /// </summary>
        private void AddBlocos(IStoreFci storeFci)

        {
            AddBloco0(storeFci);
            AddBloco5(storeFci);
            AddBloco9();
        }

        private void AddBloco0(IStoreFci storeFci)

        {
            var bloco = AddBloco(new Bloco {Registros = new List<IRegistro>()});
            var registro0000 = new Registro0000(storeFci);
            var registro0001 = new Registro0001();
            var registro0010 = new Registro0010(storeFci);
            registro0000.Registros.Add(registro0001);
            registro0000.Registros.Add(registro0010);
            registro0000.Registros.Add(new Registro0990(registro0000));
            bloco.Registros.Add(registro0000);
            SetNotDelimter(bloco.Registros);
        }

        private void AddBloco5(IStoreFci storeFci)

        {
            var bloco = AddBloco(new Bloco {Registros = new List<IRegistro>()});
            var registro5001 = new Registro5001();
            var registro5020 = new Registro5020(storeFci);
            registro5001.Registros.Add(registro5020);
            registro5001.Registros.Add(new Registro5990(registro5001));
            bloco.Registros.Add(registro5001);
            SetNotDelimter(bloco.Registros);
        }

        private void AddBloco9()

        {
            var bloco = AddBloco(new Bloco {Registros = new List<IRegistro>()});
            var registro9001 = new Registro9001(new Registro9900(this));
            var registro9990 = new Registro9990(registro9001);
            var registro9999 = new Registro9999(this);
            bloco.Registros = new List<IRegistro> {registro9001, registro9990, registro9999};
            SetNotDelimter(bloco.Registros);
        }

        /// <summary>
        /// Walks the register tree depth-first. Each register's Registros must be non-null, because
        /// the recursion enumerates it directly.
        /// </summary>
        private void SetNotDelimter(IEnumerable<IRegistro> registros)

        {
            foreach (var registro in registros)

            {
                registro.NotIncludeLineDelimiter = true;

                SetNotDelimter(registro.Registros);
            }
        }

        #endregion

        #endregion
    }

}
