<?xml version="1.0" encoding="utf-8"?>
<!-- The Transaction Email statistics (Statistics/Statistic: Name, Sent, Received) shown as an
     HTML table with their totals. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/Statistics">
    <html><body>
      <h2>Statistics</h2>
      <table border="1">
        <tr><th>Message type</th><th>Sent</th><th>Received</th></tr>
        <xsl:for-each select="Statistic">
          <tr><td><xsl:value-of select="Name"/></td><td><xsl:value-of select="Sent"/></td><td><xsl:value-of select="Received"/></td></tr>
        </xsl:for-each>
        <tr><th>Total</th><th><xsl:value-of select="sum(Statistic/Sent)"/></th><th><xsl:value-of select="sum(Statistic/Received)"/></th></tr>
      </table>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
