/*
 * Classifies one fragment of a dictionary XML file as a file header, dictionary start or end,
 * Value entry or other text, and takes an Id and inner text from Value entries. Assigning
 * FullBlock, which the constructor does, runs the classification, so IDStr, Value, IsValidBlock
 * and BlockType always match the latest text. Every parser first checks that the angle brackets
 * balance. CompareTo orders valid blocks by kind first and then by text or Id, and orders invalid
 * blocks by their full text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanguageValidator
{
  class Block : IComparable<Block>
  {
    private string         _IDStr;
    private string         _value;
    private bool           _isValidBlock;
    private int            _lineNum;
    private string         _fullBlock;
    private BlockKind      _blockType;

    /// <summary>
    /// LineNum is assigned after FullBlock and plays no part in parsing or comparison.
    /// </summary>
    public Block(string str, int lineNUm)
    {
      FullBlock = str;
      LineNum = lineNUm;
    }

    /// <summary>
    /// The first matching substring wins, so "/Dictionary" must be tested before "Dictionary",
    /// which also matches a closing tag such as "&lt;/Dictionary&gt;". Any fragment containing
    /// "Value" anywhere becomes an InfoBlock before the other tests run.
    /// </summary>
    private void ValidateAndParseBlock()
    {
      if (_fullBlock.Contains("Value"))
      {
        ParseInfoBlock();
      }
      else if (_fullBlock.Contains("/Dictionary"))
      {
        ParseDictionaryEndBlock();
      }
      else if (_fullBlock.Contains("Dictionary"))
      {
        ParseDictionaryStartBlock();
      }
      else if (_fullBlock.Contains(@"?xml"))
      {
        ParseStartFileBlock();
      }
      else
      {
        ParseOther();
      }
    }

    /// <summary>
    /// Each '&lt;' pushes and each '&gt;' pops, and the text fails if a '&gt;' arrives with nothing
    /// open or anything stays open at the end: "&lt;a&gt;&gt;" fails on the second '&gt;', and
    /// "&lt;&lt;a&gt;" ends with one open. Brackets inside quoted attribute values are counted too.
    /// </summary>
    private bool BracketValidation()
    {
      bool bRes = true;
      Stack<char> analyze = new Stack<char>();
                      foreach (char chr in _fullBlock)
                      {
                        if (chr == '<')
                        {
                          analyze.Push(chr);
                        }
                        else if (chr == '>')
                        {
                          if (analyze.Count == 0)
                          {
                            bRes = false;
                            break;
                          }
                          analyze.Pop();
                        }
                      }
                      if (analyze.Count != 0)
                        bRes = false;
      return bRes;
    }

    private void ParseStartFileBlock()
    {
      _IDStr = string.Empty;
      this._value = _fullBlock;
      _isValidBlock = BracketValidation();
      _blockType = BlockKind.OtherBlock;
    }

    private void ParseOther()
    {
      _IDStr = string.Empty;
      this._value = _fullBlock;
      _isValidBlock = BracketValidation();
      _blockType = BlockKind.OtherBlock;
    }

    private void ParseDictionaryEndBlock()
    {
      this._IDStr = string.Empty;
      this._value = _fullBlock;
      _isValidBlock = BracketValidation();
      _blockType = BlockKind.DictionaryEnd;
    }

    private void ParseDictionaryStartBlock()
    {
      this._IDStr = string.Empty;
      this._value = _fullBlock;
      _isValidBlock = BracketValidation();
      _blockType = BlockKind.DictionaryStart;
    }

    /// <summary>
    /// Example: &lt;Value Id="Ok"&gt;Fine&lt;/Value&gt; splits on quotes into three parts, giving
    /// Id "Ok", and the text between the first '&gt;' and the last '&lt;' gives "Fine". Two quoted
    /// attributes give five parts and mark the block invalid. An empty element such as &lt;Value
    /// Id="x"&gt;&lt;/Value&gt; stays valid with an empty value.
    /// </summary>
    private void ParseInfoBlock()
    {
      _isValidBlock = BracketValidation();
      _blockType = BlockKind.InfoBlock;
      if (IsValidBlock)
      {
        string[] arrKeys = _fullBlock.Split(new char[] { '"' });
        if (arrKeys.Length == 3)
        {
          _IDStr = arrKeys[1];
        }
        else
        {
          _isValidBlock = false;
          _IDStr = string.Empty;
        }

        int idx1 = _fullBlock.IndexOf('>');
        int idx2 = _fullBlock.LastIndexOf('<');
        // We know the string is valid
        if (idx1 != -1 && idx2 != -1 && idx2 > idx1)
        {
          _value = _fullBlock.Substring(idx1 + 1, idx2 - idx1 - 1);
        }
        else
        {
          _isValidBlock = false;
          _value = string.Empty;
        }
      }
      else
      {
        _IDStr   = string.Empty;
        _value = string.Empty;
      }
    }

    #region Comparison 
    /// <summary>
    /// For a valid block, DictionaryEnd reports itself smaller than any block. DictionaryStart is
    /// smaller only than OtherBlock. InfoBlock sits above DictionaryEnd and below the rest. Two
    /// InfoBlocks compare by Id and two OtherBlocks by full text, using the culture-sensitive
    /// string comparison. An invalid block compares by full text, whatever the other block's kind.
    /// </summary>
    public int CompareTo(Block other)
    {
      int bRes = 0;

      if (IsValidBlock)
      {
        switch (BlockType)
        {
          case BlockKind.OtherBlock:
            // In this case if the other also had the type OtherBlock
            // we will take into account the string itself, because we want it sorted well.
            if (BlockType == other._blockType)
            {
              bRes = _fullBlock.CompareTo(other._fullBlock);
            }
            else
            {
              bRes = 1;
            }
            break;
          case BlockKind.DictionaryStart:
            if (other.BlockType == BlockKind.OtherBlock)
            {
              bRes = -1;
            }
            else
            {
              bRes = 1;
            }
            break;
          case BlockKind.DictionaryEnd:
            bRes = -1;
            break;
          case BlockKind.InfoBlock:
            if (other.BlockType == BlockType)
            {
              bRes = _IDStr.CompareTo(other._IDStr);
            }
            else
            {
              if (other.BlockType == BlockKind.DictionaryEnd)
              {
                bRes = 1;
              }
              else
              {
                bRes = -1;
              }
            }
            break;
          default:
            bRes = -1;
            break;
        }
      }
      else
      {
        // Invalid block
        bRes = FullBlock.CompareTo(other.FullBlock);
      }
      return bRes;
    }
    #endregion
    #region Properties
    public string IDStr
    {
      get { return _IDStr; }
    }

    public string Value
    {
      get { return _value; }
    }

    public bool IsValidBlock
    {
      get { return _isValidBlock; }
    }

    public int LineNum
    {
      get { return _lineNum; }
      set { _lineNum = value; }
    }

    public string FullBlock
    {
      get { return _fullBlock; }
      set
      {
        _fullBlock = value;
        ValidateAndParseBlock();
      }
    }

    public BlockKind BlockType
    {
      get { return _blockType; }
    }
    #endregion
  }
}
