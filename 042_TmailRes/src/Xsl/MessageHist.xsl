<?xml version="1.0" encoding="utf-8"?>
<!-- The history of one message (MessageHistory/Event rows of the MessageEvents table: Date,
     EventTypeID, Description) shown as an HTML table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/MessageHistory">
    <html><body>
      <h2>Message history <xsl:value-of select="@MsgID"/></h2>
      <table border="1">
        <tr><th>Date</th><th>Event</th><th>Description</th></tr>
        <xsl:for-each select="Event">
          <tr><td><xsl:value-of select="Date"/></td><td><xsl:value-of select="EventTypeID"/></td><td><xsl:value-of select="Description"/></td></tr>
        </xsl:for-each>
      </table>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
