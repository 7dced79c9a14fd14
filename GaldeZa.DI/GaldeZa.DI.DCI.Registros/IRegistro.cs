/*
 * Record contract, internal by default, whose single Append takes a string named file.
 */
namespace GaldeZa.DI.DCI.Registros
{
    interface IRegistro
    {
        void Append(string file);
    }
}
