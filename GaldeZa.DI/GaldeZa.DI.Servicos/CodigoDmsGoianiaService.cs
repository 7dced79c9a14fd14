/*
 * Reads a delimited text file as UTF-8 with FileHelpers and turns each parsed record into a new
 * CodigoMunicipioDmsGoiania created through DBGaldeZa.CreateObject, copying the code and trimming
 * state and municipality. Any failure while reading or mapping is rethrown as one Exception with a
 * Portuguese message that carries the inner message and keeps the original as InnerException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FileHelpers;
using GaldeZa.DI.Servicos.CodigoDmsLayouts;

namespace GaldeZa.DI.Servicos
{
    public class CodigoDmsGoianiaService
    {
        public List<CodigoMunicipioDmsGoiania> ReadFromFile(string file)
        {
            try
            {
                var engine = new DelimitedFileEngine<CodigoDmsGoianiaLayouts>();
                engine.Encoding = Encoding.UTF8;
                var codigosGoiania = new List<CodigoMunicipioDmsGoiania>();
                foreach (var item in engine.ReadFile(file))
                {
                    var codigoGoiania = DBGaldeZa.CreateObject<CodigoMunicipioDmsGoiania>();
                    codigoGoiania.Codigo = item.CodigoDms;
                    // A null Estado or Municipio makes Trim throw, and the catch below reports
                    // that as an invalid import file.
                    codigoGoiania.Estado = item.Estado.Trim();
                    codigoGoiania.Municipio = item.Municipio.Trim();
                    codigosGoiania.Add(codigoGoiania);
                }

                return codigosGoiania;
            }
            catch (Exception ex)
            {
                throw new Exception($"O arquivo de importação é inválido, não foi possível carregar as linhas. :\n {ex.Message}", ex);
            }
        }
    }
}
