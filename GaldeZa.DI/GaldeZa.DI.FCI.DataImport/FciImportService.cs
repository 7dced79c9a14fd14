/*
 * Reads an FCI return file into an ArquivoFci. A FileHelpers MultiRecordEngine is built with
 * eleven record layouts, and a selector picks each line's layout from the code before its first
 * pipe. The parsed objects are then folded into one ArquivoFci. Only the 0000 and 5020 objects
 * feed data: the 0000 sets the hash and the two dates, and each 5020 adds one item. The selector
 * is assigned before ReadFile, since the engine needs it to choose a layout per line.
 */
using FileHelpers;
using System;
using System.Linq;
using GaldeZa.DI.FCI.DataImport.Bloco0;
using GaldeZa.DI.FCI.DataImport.Bloco5;
using Registro0000 = GaldeZa.DI.FCI.DataImport.Bloco0.Registro0000;
using Registro0001 = GaldeZa.DI.FCI.DataImport.Bloco0.Registro0001;
using Registro0010 = GaldeZa.DI.FCI.DataImport.Bloco0.Registro0010;
using Registro0990 = GaldeZa.DI.FCI.DataImport.Bloco0.Registro0990;
using Registro5001 = GaldeZa.DI.FCI.DataImport.Bloco5.Registro5001;
using Registro5020 = GaldeZa.DI.FCI.DataImport.Bloco5.Registro5020;
using Registro5990 = GaldeZa.DI.FCI.DataImport.Bloco5.Registro5990;
using Registro9001 = GaldeZa.DI.FCI.DataImport.Bloco9.Registro9001;
using Registro9900 = GaldeZa.DI.FCI.DataImport.Bloco9.Registro9900;
using Registro9990 = GaldeZa.DI.FCI.DataImport.Bloco9.Registro9990;
using Registro9999 = GaldeZa.DI.FCI.DataImport.Bloco9.Registro9999;

namespace GaldeZa.DI.FCI.DataImport
{
    public class FciImportService
    {
        public ArquivoFci GetFciReturnFile(string pFullFileName)
        {
            MultiRecordEngine engine = GetEngineFci();
            // The engine only knows the registered types; this delegate decides which one parses
            // each line.
            engine.RecordSelector = new RecordTypeSelector(GetRecordSelector);

            // ReadFile returns the parsed records in file order as plain objects; lines for which
            // the selector returns null are skipped by the engine and do not appear here.
            object[] result = engine.ReadFile(pFullFileName);

            return FillFciReturnFile(result);
        }
        private ArquivoFci FillFciReturnFile(object[] file)
        {
            ArquivoFci file1 = new ArquivoFci();

            foreach (var line in file)
            {
                // A true result skips this object before either type test below.
                if (RegistroIgnorado(line)) continue;

                // If more than one 0000 line is present, the values of the last one win; its other
                // fields such as Cnpj and RazaoSocial are not copied.
                if (line is Registro0000 registro0000)
                {
                    file1.HashCode = registro0000.HashCode;
                    file1.DataRecepcao = registro0000.DataRecepcao;
                    file1.DataValidacao = registro0000.DataValidacao;
                }

                // Each 5020 line adds one item, so repeated lines give repeated items; the NCM,
                // unit and the two money values read from the line are not copied onto the item.
                if (line is Registro5020 registro5020)
                {
                    ArquivoFciItem pItem = new ArquivoFciItem()
                    {
                        CodigoMercadoria = registro5020.CodigoMercadoria,
                        DescricaoItem = registro5020.NomeMercadoria,
                        CodigoGtin = registro5020.CodigoGtin,
                        ConteudoImportacao = registro5020.ConteudoImportacaoFci,
                        CodigoFci = registro5020.CodigoFci,
                    };

                    file1.Items.Add(pItem);
                }
            }

            return file1;
        }

        private MultiRecordEngine GetEngineFci()
        {
            // The array only registers the layouts; the type for each line is picked by
            // GetRecordSelector, not by its position here.
            return new MultiRecordEngine(GetRegistros());

            Type[] GetRegistros()
            {
                return new Type[]
                {
                    typeof(Registro0000),
                    typeof(Registro0001),
                    typeof(Registro0010),
                    typeof(Registro0990),
                    typeof(Registro5001),
                    typeof(Registro5020),
                    typeof(Registro5990),
                    typeof(Registro9001),
                    typeof(Registro9900),
                    typeof(Registro9990),
                    typeof(Registro9999)
                };
            }
        }

        private static Type GetRecordSelector(MultiRecordEngine engine, string recordString)
        {
            // Takes the text before the first pipe as the record code, e.g. "5020|Parafuso|..."
            // gives "5020".
            var data = recordString.Split("|".ToCharArray().First());

            // A line with no pipe, including a blank line, splits into one piece and returns null,
            // so the engine skips it.
            if (data.Length <= 1) return null;

            switch (data[0])
            {
                case "0000": return typeof(Registro0000);
                case "0001": return typeof(Registro0001);
                case "0010": return typeof(Registro0010);
                case "0990": return typeof(Registro0990);
                case "5001": return typeof(Registro5001);
                case "5020": return typeof(Registro5020);
                case "5990": return typeof(Registro5990);
                case "9001": return typeof(Registro9001);
                case "9900": return typeof(Registro9900);
                case "9990": return typeof(Registro9990);
                case "9999": return typeof(Registro9999);
            }

            // Codes not matched above also return null, so those lines are left out of the result.
            return null;
        }
        private bool RegistroIgnorado(object line)
        {
            string[] Ignorados() { return new[] { "0001", "0990", "5001", "5990", "9001", "9900", "9990", "9999" }; }

            // The first piece of the object's string form, split on the pipe, is the code tested
            // below.
            string[] split = line.ToString().Split("|".ToCharArray().First());

            // Only the codes in this list make the method return true.
            if (Ignorados().Contains(split[0]))
                return true;

            return false;
        }
    }
}
