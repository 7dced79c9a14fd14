/*
 * Entry-side counterpart of the PJ loader, returning the 4.3.8 master service-invoice records and
 * the 4.10.6 and 4.11.5 complementary entry records for operations outside ICMS. Every method
 * returns an IEnumerable.
 */
using System.Collections.Generic;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;

namespace GaldeZa.DI.IN86.Dominio
{
    public interface ICargaNotasFiscaisDeServicoEmitidasPorTerceiros
    {
        IEnumerable<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros> ObterArquivoMestreNotasFiscaisServicoEmitidasPorTerceiros();
         IEnumerable<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms> ObterArquivos_4_10_6_ComplementarEntradaServNaoSujeitoIcms();
         IEnumerable<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms> ObterArquivos_4_11_5_ComplementarEntradaServNaoSujeitoIcms();
    }
}
