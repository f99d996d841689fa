using System;

public class IPADDR
{
    /// <summary>
    /// The first dotted part sits in the top byte.
    /// </summary>
    public int ipAddr;

    public IPADDR(string ipaddr)
    {
        string str;
        int dotIndex;
        string part;
        int startIndex = 0;
        str = ipaddr;
        int shlBy = 3 * 8; // highest byte first

        // Each pass drops the consumed text, takes the part up to a dot, else a space, else the
        // end, and shifts it by 24, 16, 8, then 0.
        do {
            str = str.Substring(startIndex);
            dotIndex = str.IndexOf(".");
            if (dotIndex == -1) 
            {
                // A space ends the last part when text follows the address.
                dotIndex = str.IndexOf(" ");
            }
            if (dotIndex == -1) 
            {
                part = str.Substring(0);
            }
            else
            {
                part = str.Substring(0, dotIndex);
            }
            Console.WriteLine(string.Format("ipstrubg: {0} DotIndex:{1} part {2}", str, dotIndex, part));
            int partValue = Int32.Parse(part);
            ipAddr |= (partValue << shlBy);
            // Relative to the shortened str, so parsing resumes past the separator.
            startIndex = dotIndex+1;
            shlBy -= 8;
        } while(shlBy >= 0);
    }

    public IPADDR()
    {
        this.ipAddr = 0;
    }

    // The dotted address, read unsigned so that a first part of 128 or more prints right.
    public override string ToString()
    {
        uint addr = (uint)ipAddr;
        return string.Format("{0}.{1}.{2}.{3}", addr >> 24, (addr >> 16) & 0xFF, (addr >> 8) & 0xFF, addr & 0xFF);
    }

}

public class IpPrinter
{
    public IPADDR ipAddr;
    public string Name;

    public IpPrinter(string ip, string name)
    {
        // A non-numeric part makes Int32.Parse throw from here.
        this.ipAddr = new IPADDR(ip);
        this.Name = name;
    }

    public override string ToString()
    {
        return (string.Format("{0}  {1}", ipAddr, Name));
    }
}
