/*
 * Serializes a DNS query: the constructor prepares a Query header with zero questions, AddQuestion
 * queues questions, and Data emits the header bytes and then each question in insertion order.
 */
using System;
using System.Collections.Generic;

namespace Heijden.DNS
{
	/// <summary>
	/// Description of Request.
	/// </summary>
	public class Request
	{
		public Header header;
		private List<Question> questions;

		public Request()
		{
			header = new Header();
			header.OPCODE = OPCode.Query;
			header.QDCOUNT = 0;

			questions = new List<Question>();
		}

		public void AddQuestion(Question question)
		{
			questions.Add(question);
		}

		public byte[] Data
		{
			get
			{
				List<byte> data = new List<byte>();

				// QDCOUNT is reset on every read, so the header always counts the queued
				// questions.
				header.QDCOUNT = (UInt16)questions.Count;
				data.AddRange(header.Data);

				foreach(Question question in questions)
				{
					data.AddRange(question.Data);
				}

				return data.ToArray();
			}
		}

	}
}
