/*
 * Wraps the stored procedure Sp_SFD_BlK_260_Customizado with six typed fields. The constructor
 * sets the inherited OnlyCreate flag and fills the machine-name and user fields from the running
 * environment. Callers then supply the entity, the start and end dates and the period id through
 * the properties.
 */
using System;
using GaldeZa.DI.Script;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Script.SpedFiscal
{
  public class sp0158_SFD_BlK_260_Customizado : GaldeZaStoredProcedure
  {
    /// <summary>
    /// No public property exposes this field, so its value comes only from SetDefaulValue. Unlike
    /// the other fields, it is built with the integer 200 where the others take a DbType.
    /// </summary>
    private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 200);
    private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
    private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
    private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
    private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
    private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);

    /// <summary>
    /// These are the names handed as the first argument to each TableAdapterField. They equal the
    /// descriptions below except for the two date fields.
    /// </summary>
    public struct FieldsName
    {
      public readonly static string Computador = "Computador";
      public readonly static string Usuario = "Usuario";
      public readonly static string Entidade = "Entidade";
      public readonly static string DataInicio = "DataInicio";
      public readonly static string DataFim = "DataFim";
      public readonly static string BlocoKPeriodoId = "BlocoKPeriodoId";
    }

    public struct FieldsDescription
    {
      public readonly static string Computador = "Computador";
      public readonly static string Usuario = "Usuario";
      public readonly static string Entidade = "Entidade";
      public readonly static string DataInicio = "Data Início";
      public readonly static string DataFim = "Data Final";
      public readonly static string BlocoKPeriodoId = "BlocoKPeriodoId";
    }

    /// <summary>
    /// Field initializers run before this body, so every field already exists when SetDefaulValue
    /// writes to it. Because of this call, creating an instance needs Connection.Instance to be
    /// reachable.
    /// </summary>
    public sp0158_SFD_BlK_260_Customizado() : base("Sp_SFD_BlK_260_Customizado", "sp0158_SFD_BlK_260_Customizado")
    {
      OnlyCreate = true;
      SetDefaulValue();
    }

    /// <summary>
    /// Takes the logged-in user name and company database from the Connection singleton and looks
    /// that user up with B1Helper.GetUser. It stores the user's InternalK in the Usuario field.
    /// </summary>
    public void SetDefaulValue()
    {
      m_Computador.Value = Environment.MachineName;
      var connection = Obberel.DI.Connection.Instance;
      var user = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, connection.ConnectionParameter.CompanyDb);
      m_Usuario.Value = user.InternalK;
    }

    /// <summary>
    /// Assigning this replaces the value the constructor took from the current connection's user.
    /// </summary>
    public int Usuario
    {
      get { return m_Usuario.GetInt32(); }
      set { m_Usuario.Value = value; }
    }

    public int Entidade
    {
      get { return m_Entidade.GetInt32(); }
      set { m_Entidade.Value = value; }
    }

    public DateTime DataInicio
    {
      get { return m_DataInicio.GetDateTime(); }
      set { m_DataInicio.Value = value; }
    }

    public DateTime DataFim
    {
      get { return m_DataFim.GetDateTime(); }
      set { m_DataFim.Value = value; }
    }

    public int BlocoKPeriodoId
    {
      get { return m_BlocoKPeriodoId.GetInt32(); }
      set { m_BlocoKPeriodoId.Value = value; }
    }
  }
}
