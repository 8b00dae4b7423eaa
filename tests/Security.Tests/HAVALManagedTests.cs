/*
 * Checks the HAVAL digest of the ASCII text "abc" against fixed expected values for every 4-pass
 * and 5-pass variant at each output size from 128 to 256 bits.
 */
using System;
using System.Text;
using RalvoVan.HashManaged;
using Xunit;

namespace RalvoVan.Tests
{
    public class HAVALManagedTests
    {
        [Theory]
        [InlineData(HAVALType.HAVAL_4_128, "6F2132867C9648419ADCD5013E532FA2")]
        [InlineData(HAVALType.HAVAL_4_160, "77ACA22F5B12CC09010AFC9C0797308638B1CB9B")]
        [InlineData(HAVALType.HAVAL_4_192, "7E29881ED05C915903DD5E24A8E81CDE5D910142AE66207C")]
        [InlineData(HAVALType.HAVAL_4_224, "124C43D2BA4884599D013E8C872BFEA4C88B0B6BF6303974CBE04E68")]
        [InlineData(HAVALType.HAVAL_4_256, "8F409F1BB6B30C5016FDCE55F652642261575BEDCA0B9533F32F5455459142B5")]
        [InlineData(HAVALType.HAVAL_5_128, "D054232FE874D9C6C6DC8E6A853519EA")]
        [InlineData(HAVALType.HAVAL_5_160, "AE646B04845E3351F00C5161D138940E1FA0C11C")]
        [InlineData(HAVALType.HAVAL_5_192, "D12091104555B00119A8D07808A3380BF9E60018915B9025")]
        [InlineData(HAVALType.HAVAL_5_224, "8081027A500147C512E5F1055986674D746D92AF4841ABEB89DA64AD")]
        [InlineData(HAVALType.HAVAL_5_256, "976CD6254C337969E5913B158392A2921AF16FCA51F5601D486E0A9DE01156E7")]
        public void FourAndFivePassDigestsMatchReference(HAVALType type, string expected)
        {
            // Each case builds a fresh instance from the parameters for its enum member, so no
            // state carries over from one variant to the next.
            var digest = new HAVALManaged(HAVALParameters.GetParameters(type)).ComputeHash(Encoding.ASCII.GetBytes("abc"));
            // BitConverter.ToString writes uppercase hex pairs joined by dashes, so removing the
            // dashes gives the same form as the expected strings.
            Assert.Equal(expected, BitConverter.ToString(digest).Replace("-", ""));
        }
    }
}
