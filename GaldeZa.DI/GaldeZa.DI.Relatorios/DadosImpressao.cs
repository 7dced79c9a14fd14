/*
 * Plain data holder for one print job: the generated file bytes, its XML, the layout path and the
 * file name, with no behavior of its own.
 */
using FastReport;
using FastReport.Export.Pdf;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.ConfiguracoesGerais.Empresas;
using GaldeZa.Dominio.Reinf;
using GaldeZa.Dominio.Relatorios;
using TaxOne.Tipos.DataTypes;

namespace GaldeZa.DI.Relatorios
{
    public class DadosImpressao
    {
        public byte[] Arquivo { get; set; }
        public string Xml { get; set; }
        public string CaminhoLayout { get; set; }
        public string NomeArquivo { get; set; }
    }
}
