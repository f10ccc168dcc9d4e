/*
 * Issues short-lived signed login tokens. The RSA private key is imported once at construction and
 * reused to sign every JWT. Each token carries the caller's identifier, the given signature value,
 * a fresh GUID and the current Unix time.
 */
using System;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Security.Cryptography;
using Resources.Strings;

namespace CymeLorApp
{
    public class TokenService
    {
        private readonly RSA _rsa;

        public TokenService(string privateKeyBase64)
        {
            _rsa = RSA.Create();
            // The input must be base64 of a PKCS#1 RSA private key. Bad base64 throws
            // FormatException, and other key bytes throw CryptographicException.
            _rsa.ImportRSAPrivateKey(Convert.FromBase64String(privateKeyBase64), out _);
        }

        public string CreateLoginToken(string tcKimlikNo, string base64Signature, string audience)
        {
            var creds = new SigningCredentials(new RsaSecurityKey(_rsa), LazyStringTable.GetString359());

            var claims = new[]
            {
                new Claim(LazyStringTable.GetString360(), tcKimlikNo),
                new Claim(LazyStringTable.GetString361(), base64Signature),
                new Claim(LazyStringTable.GetString362(), Guid.NewGuid().ToString()), // ✅ 3. nonce
                new Claim(LazyStringTable.GetString363(), DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()) // ✅ 4. zaman (`epoch`)
            };

            // The token expires five minutes after creation, so one issued at Unix time 1000 gets
            // an exp of 1300.
            var token = new JwtSecurityToken(
                issuer: LazyStringTable.GetString364(),
                audience: audience,
                claims: claims,
                expires: DateTime.UtcNow.AddMinutes(5),
                signingCredentials: creds
            );

            // The token is serialized into its compact, dot-separated string form.
            return new JwtSecurityTokenHandler().WriteToken(token);
        }
    }
}
