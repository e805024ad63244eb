/*
 * Runs the tool through the stub's Main with the console redirected and compares the printed text.
 * Each run plugs a fresh stub. Unplugging removes it as the first line is read.
 */
using System;
using System.IO;
using Xunit;

// One class: Console and DeviceList.Local belong to the whole process.
public class Tests
{
    static string Run(string pid, TextReader input)
    {
        // Setting "\n" as NewLine keeps the expected strings the same on every platform.
        StringWriter output = new StringWriter { NewLine = "\n" };
        Console.SetIn(input);
        Console.SetOut(output);
        AS7100A.Main(new[] { "1234", pid });
        return output.ToString();
    }

    [Fact]
    public void Written_bytes_read_back_from_their_eeprom()
    {
        // AB written at 1234 in EEPROM 1 reads back as AB there and as 00 in EEPROM 0. The readn
        // from 1233 shows five bytes, with AB second.
        Assert.Equal("AB\n00\n00-AB-00-00-00\n", Run("7100", new StringReader("write 1234 AB 1\nread 1234 1\nread 1234 0\nreadn 1233 1")));
    }

    [Fact]
    public void Other_ids_give_device_not_found()
    {
        Assert.Equal("device not found\n", Run("7101", new StringReader("")));
    }

    class Unplugging : StringReader
    {
        public Unplugging() : base("read 0 0") { }
        public override string ReadLine()
        {
            AS7100A.Plug(null);
            return base.ReadLine();
        }
    }

    [Fact]
    public void Device_pulled_out_gives_device_removed()
    {
        Assert.Equal("device removed\n", Run("7100", new Unplugging()));
    }
}
