/*
 * Checks the score code and the owned-character save directly, without launching the scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void ScoreCodeDecodesBackAndRejectsMismatchedHalves()
    {
        // The encoding of 5 is fixed, and decoding it gives 5 back.
        Assert.Equal("9444614360", Lib.IntEncrypt(5));
        Assert.Equal(5, Lib.IntDecrypt("9444614360"));
        Assert.Equal(45678, Lib.IntDecrypt(Lib.IntEncrypt(50000)));
        // Changing two digits of that encoding makes the halves disagree, so decoding returns -1.
        Assert.Equal(-1, Lib.IntDecrypt("9447314360"));
    }

    [Fact]
    public void OnlyTheFirstCharacterIsOwnedOnAnEmptySave()
    {
        // A fresh temp file and a set key give an empty encrypted save, so only the first
        // character counts as owned.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        EncryptedPlayerPrefs.keys = new[] { "test key" };
        Assert.True(Data.instance.CharacterCheck(CharType.Champoin));
        Assert.False(Data.instance.CharacterCheck(CharType.Richer));
        Data.instance.CharacterSet(CharType.Richer, true);
        Assert.True(Data.instance.CharacterCheck(CharType.Richer));
    }
}
