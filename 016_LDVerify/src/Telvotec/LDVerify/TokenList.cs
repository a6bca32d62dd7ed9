/*
 * ArrayList that walks a native token list from its head, wraps each node's data in a Token, and
 * copies three status fields.
 */
namespace Telvotec.LDVerify
{
	public class TokenList : System.Collections.ArrayList
	{
		unsafe public TokenList(CTokenList *pTokenList) :
		base()
		{
			LDVerify.Token token;
			unsafe
			{
				__POSITION *pIndex = pTokenList->m_head;
				while (pIndex != null)
				{
					ListHead.CNode *pNode = (ListHead.CNode *)pIndex;
					pIndex = (__POSITION *)pNode->pNext;
					token = new LDVerify.Token(pNode->data);
					Add(token);
				}
				m_bAnd = (pTokenList->m_bAsStatus != 0);
				m_bOr = (pTokenList->m_bOrStatus != 0);
				m_lNumOrParans = pTokenList->m_nNumOrParans;
			}
		}

		public bool m_bAnd;

		public bool m_bOr;

		public int m_lNumOrParans;

		public Token get_Token(int index)
		{
			// Returns null when the entry is not a Token.
			return this[index] as Token;
		}
	}
}
