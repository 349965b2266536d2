/*
 * Describes one win: how many symbols matched, which symbol and on which line. Lines with an id
 * below 10 are paylines counted from the first reel; higher ids are scatter lines whose
 * scatterPositions mark the winning slot per reel, with negative values for none.
 */
using UnityEngine;

public class Match
{
    public int numSymbols { get; private set; }
    public Symbol symbol;

    public WinLine line;

    public Match(int numSymbols, Symbol symbol, WinLine line)
    {
        Debug.Log("Match " + numSymbols + " " + symbol.name + " at " + line.lineId);

        this.numSymbols = numSymbols;
        this.symbol = symbol;

        this.line = line;
    }

    public void ShowMatchLine()
    {
        LineManager.instance.ShowMatchLine(this);
    }

    public bool IsMatching(int reelId)
    {
        // On a payline the match covers the leftmost reels, e.g. numSymbols 3 covers reels 0, 1
        // and 2.
        if (line.lineId < 10)
            return reelId < this.numSymbols;
        else
            return line.scatterPositions[reelId] >= 0;
    }
    
    public bool IsWinning(int reelId, int symbolId)
    {
        if (!IsMatching(reelId))
            return false;

        if (line.lineId < 10)
            return symbolId == line[reelId];
        else
            return symbolId == line.scatterPositions[reelId];
    }

    public bool IsRed(int reelId, int symbolId)
    {
        // Only five-of-a-kind wins are highlighted.
        if (numSymbols == 5 && IsWinning(reelId, symbolId))
            return true;
        return false;
    }

    public float GetPrize()
    {
        // The prize index starts at three symbols: 3 maps to 0 and 5 maps to 2.
        return symbol.GetCurrentPrize(this.numSymbols - 3);
    }
}
