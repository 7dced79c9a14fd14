// O LinqToDB.Common.Tools.IsNullOrEmpty das versões antigas do linq2db, que o serviço do Convênio 201/2017 chama; o linq2db 6 não o tem mais.
namespace LinqToDB.Common
{
    public static class Tools
    {
        public static bool IsNullOrEmpty(string str) => string.IsNullOrEmpty(str);
    }
}
