using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PlanoContasReferencias
{
    /// <summary>
    /// O plano de contas referencial da ECD: a tabela, os nomes dos seus campos e a importação do plano que a Receita Federal publica
    /// (tabela em texto, uma conta por linha, os campos separados por "|": código, descrição, início e fim da validade em ddMMaaaa,
    /// ordem, tipo (S sintética, A analítica), código da conta superior, nível e natureza; a primeira linha pode trazer os nomes das colunas).
    /// </summary>
    public partial class PlanoContasReferencial
    {
        public struct Definition
        {
            public static readonly string TableName = "PlanoContasReferencial";
        }

        public struct FieldsName
        {
            public static readonly string CtaCodRef = "CtaCodRef";
            public static readonly string CtaDescRef = "CtaDescRef";
            public static readonly string DataValidadeInicio = "DataValidadeInicio";
            public static readonly string DataValidadeFim = "DataValidadeFim";
            public static readonly string Tipo = "Tipo";
        }

        public struct FieldsDescription
        {
            public static readonly string CtaCodRef = "Código de Conta Plano Referencial";
            public static readonly string CtaDescRef = "Descrição da Conta Plano Referencial";
            public static readonly string DataValidadeInicio = "Data de Início da Validade";
            public static readonly string DataValidadeFim = "Data de Fim da Validade";
            public static readonly string Tipo = "Tipo de Conta Referencial";
        }

        /// <summary>As colunas da tabela publicada, na ordem em que vêm quando o arquivo não traz a linha dos nomes.</summary>
        private static readonly string[] ColunasDoArquivo = { "CODIGO", "DESCRICAO", "DT_INI", "DT_FIM", "ORDEM", "TIPO", "COD_SUP", "NIVEL", "NATUREZA" };

        /// <summary>A tabela nasce vazia: as contas vêm do arquivo da Receita Federal (AddByFile).</summary>
        void PlanoContasReferencial_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>Grava as contas do arquivo no plano referencial da ECD; com remove, as contas que a tabela tinha saem antes.</summary>
        public static void AddByFile(string fileName, bool remove) => Importar<PlanoContasReferencial>(fileName, remove);

        protected static void Importar<T>(string fileName, bool remove) where T : PlanoContasReferencial, new()
        {
            // The file is read as ISO-8859-1 so accented descriptions decode as published. Blank
            // lines are dropped before the header check, so a leading blank line does not hide the
            // header.
            var linhas = File.ReadAllLines(fileName, Encoding.GetEncoding("ISO-8859-1")).Where(l => !string.IsNullOrWhiteSpace(l)).ToList();
            // An empty or all-blank file changes nothing, even when remove is set.
            if (linhas.Count == 0) return;

            var colunas = ColunasDoArquivo;
            var primeira = linhas[0].Split('|').Select(c => c.Trim().ToUpperInvariant()).ToArray();
            // A first line containing CODIGO, once trimmed and upper-cased, is taken as the
            // header. Its order then drives Campo, so the columns may come in any order. Without
            // it, ColunasDoArquivo gives the positions.
            if (primeira.Contains("CODIGO"))
            {
                colunas = primeira;
                linhas.RemoveAt(0);
            }

            // The old rows go only after the file is known to hold lines, and before any new row
            // is written.
            if (remove)
                DBTaxOne.GetAll<T>().ForEach(c => c.Remove());

            foreach (var linha in linhas)
            {
                var campos = linha.Split('|');
                // A column absent from the header, or a line with too few fields, yields an empty
                // string rather than an error. With the default columns, a line of 3 fields gets
                // an empty DT_FIM and TIPO.
                string Campo(string nome)
                {
                    var i = Array.IndexOf(colunas, nome);
                    return i >= 0 && i < campos.Length ? campos[i].Trim() : string.Empty;
                }

                var conta = DBTaxOne.CreateObject<T>();
                conta.CtaCodRef = Campo("CODIGO");
                // An existing code is updated in place and an unknown one is marked for insertion.
                // A code repeated in the file therefore ends with the values of its last line.
                if (!conta.GetByKey()) conta.StateRecord = eState.eAdd;
                conta.CtaDescRef = Campo("DESCRICAO");
                conta.Tipo = Campo("TIPO");
                conta.Collumns[FieldsName.DataValidadeInicio].Value = Data(Campo("DT_INI"), linha);
                conta.Collumns[FieldsName.DataValidadeFim].Value = Data(Campo("DT_FIM"), linha);
                conta.Update();
            }
        }

        /// <summary>
        /// An empty date is stored as null. Only ddMMyyyy or dd/MM/yyyy are accepted, e.g. 31122020
        /// or 31/12/2020. Anything else stops the import, and the offending line is quoted in the
        /// message.
        /// </summary>
        private static object Data(string texto, string linha)
        {
            if (texto.Length == 0) return null;
            if (DateTime.TryParseExact(texto, new[] { "ddMMyyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data))
                return data;
            throw new FormatException($"Data inválida [{texto}] na linha do plano referencial: {linha}");
        }
    }
}
