using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Convenio
{
    /// <summary>
    /// Contrato para estruturação de registros do convenio
    /// </summary>
    public interface IRegistroConvenio
    {
        /// <summary>
        /// Returns nothing, so all output goes through the given builder.
        /// </summary>
        void Append(IStringBuilder stringBuilder);
    }
}
