using System;
using Beltaro.ServicePack.Classes;
using Xunit;

namespace Beltaro.ServicePack.Tests
{
    public class UserTests
    {
        [Fact]
        public void GetUserLogsInAndAWrongPasswordKeepsTheEarlierLogin()
        {
            User usuario = new User();
            usuario.GetUser(Banco.Servidor, Banco.Login, Banco.Senha, "Beltaro");
            Assert.True(usuario.IsAuthentication);
            Assert.Contains("127.0.0.1", usuario.ConnectionString);
            string conexao = usuario.ConnectionString;

            // A refused login throws SQL Server's "Login failed" message and leaves the earlier
            // login, connection string and authentication flag as they were.
            Exception ex = Assert.ThrowsAny<Exception>(() => usuario.GetUser(Banco.Servidor, "outro", "errada", "Beltaro"));
            Assert.Contains("Login failed for user 'outro'", ex.Message);
            Assert.True(usuario.IsAuthentication);
            Assert.Equal(conexao, usuario.ConnectionString);
            Assert.Equal(Banco.Login, usuario.Login);
        }
    }
}
