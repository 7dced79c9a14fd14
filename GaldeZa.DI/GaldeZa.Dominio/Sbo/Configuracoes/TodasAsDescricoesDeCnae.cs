/*
 * Loads one CNAE row from the OCNA table of a given SAP Business One company by its AbsId. The
 * company is passed on each call rather than held, so one instance serves any company.
 */
using System;
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Configuracoes
{
    /// <summary>Código CNAE cadastrado na empresa do SAP Business One (OCNA), apontado pelo CNAEId do parceiro (CRD7).</summary>
    public class DescricaoDeCnae
    {
        public int AbsId { get; set; }
        public string CNAECode { get; set; }
        public string Descricao { get; set; }
    }

    public interface ITodasAsDescricoesDeCnae
    {
        DescricaoDeCnae ObterPorId(IEmpresaDoSap empresa, int absId);
    }

    public class TodasAsDescricoesDeCnae : ITodasAsDescricoesDeCnae
    {
        public DescricaoDeCnae ObterPorId(IEmpresaDoSap empresa, int absId)
        {
            // TblFullName prefixes OCNA with the company database. absId is an int, so it is
            // written into the SQL directly. FirstOrDefault yields null when no row has that
            // AbsId. Convert.ToString turns a DBNull code or description into an empty string.
            return Connection.Instance.Query(
                $"SELECT {"AbsId".Quote()}, {"CNAECode".Quote()}, {"Descrip".Quote()} FROM {empresa.CompanyDb.TblFullName("OCNA")} WHERE {"AbsId".Quote()} = {absId}",
                reader => new DescricaoDeCnae
                {
                    AbsId = Convert.ToInt32(reader["AbsId"]),
                    CNAECode = Convert.ToString(reader["CNAECode"]),
                    Descricao = Convert.ToString(reader["Descrip"])
                }).FirstOrDefault();
        }
    }
}
